using UnityEngine.UI;

/// <summary>
/// An enemy's health over its head, as "left/max"; it sits on a child of the enemy's prefab and
/// reads the actor it is wired to.
/// </summary>
public class EnemyHealthBarController : InGameHighlightableRectTransform
{
	public ActorController actorController;

	public Text healthText;

	void Update()
	{
		healthText.text = string.Format("{0:0}/{1:0}", actorController.Health, actorController.MaxHealth);
	}
}
