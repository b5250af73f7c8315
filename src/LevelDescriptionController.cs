/*
 * Sets a level's in-game description text and then triggers the attached animator activator to
 * show it.
 */
using UnityEngine;

public class LevelDescriptionController : MonoBehaviour 
{
	public TextLocalizer		descriptionText;
	public AnimatorActivator	animatorActivator;

	public void ActivateWithLevelDefinition(LevelDefinition levelDefinition)
	{
		descriptionText.text = levelDefinition.LevelDescription.inGameDescription;
		animatorActivator.Activate();
	}
}
