using UnityEngine;

/// <summary>
/// A hero module's passive ability, added to the hero by PlayerController.EquipModule. Its bonus
/// is set on the hero's value array under this component as source, from Start (playerController
/// is assigned right after the component is added) until the component is destroyed.
/// </summary>
public abstract class PassiveAbility : MonoBehaviour
{
	public PlayerController playerController;

	public float Magnitude
	{
		get
		{
			return User.Instance.CurrentHeroProgress.ModulePassiveAbilityMagnitude;
		}
	}

	protected virtual void Start()
	{
		Apply(playerController.playerValueArray);
	}

	protected virtual void OnDestroy()
	{
		playerController.playerValueArray.UnsetSource(this);
	}

	protected abstract void Apply(PlayerValueArray playerValueArray);
}
