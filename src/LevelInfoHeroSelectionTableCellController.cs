/*
 * Draws one hero row in the level dialog's hero list and handles taps on it. Setup stores the hero
 * and its progress, then sets the owned or unowned parts, the selected or unselected parts, the
 * name and icon, and the disabled overlay. A hero is locked when the current level lists required
 * heroes and this hero is not among them; taps on a locked row do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelInfoHeroSelectionTableCellController : MonoBehaviour
{
	private HeroDefinition heroDefinition;
	private HeroProgress heroProgress;
	private LevelInfoDialogController levelInfoDialogController;
	
	public TextLocalizer nameText;
	public TextLocalizer ratingCountText;
	public Image icon;
	public GameObject[] selectedObjects;
	public GameObject[] unselectedObjects;
	public GameObject[] ownedObjects;
	public GameObject[] unownedObjects;
	public GameObject disabledGameObject;
	public TextLocalizer[] costTexts;
	public Image[] costIcons;
	public Outline iconOutline;
	
	public void SetUpWithHeroDefinition(HeroDefinition heroDefinition_, LevelInfoDialogController levelInfoDialogController_)
	{		
		heroDefinition = heroDefinition_;
		heroProgress = User.Instance.heroProgresses.ValueForKey(heroDefinition.name);
		levelInfoDialogController = levelInfoDialogController_;
		
		UpdateOwned();
		UpdateSelection();
		UpdateInfo();

		disabledGameObject.SetActive(Locked);
	}
	
	public void UpdateInfo()
	{	
		nameText.text = heroDefinition.displayName;
		icon.sprite = Utility.LoadSprite(heroDefinition.displayIcon);
	}
	
	public void UpdateSelection()
	{		
		// Compares the definition by reference with the user's current hero definition.
		bool selected = (User.Instance.CurrentHeroDefinition == heroDefinition);
		
		foreach (GameObject selectedObject in selectedObjects)
		{
			selectedObject.SetActive(selected);
		}
		
		foreach (GameObject unselectedObject in unselectedObjects)
		{
			unselectedObject.SetActive(!selected);
		}
	}
	
	public void UpdateOwned()
	{
		bool owned = Owned;
		
		foreach (GameObject ownedObject in ownedObjects)
		{
			ownedObject.SetActive(owned);
		}
		
		foreach (GameObject unownedObject in unownedObjects)
		{
			unownedObject.SetActive(!owned);
		}
		
		// Owned heroes show their rating with a plain white icon. Unowned heroes show their build
		// cost and a black, outlined icon.
		if (owned)
		{
			ratingCountText.text = string.Format("{0}", heroProgress.HeroRating);
			
			icon.color = Color.white;
			iconOutline.enabled = false;
		}
		else
		{							
			Utility.SetUpCosts(heroDefinition.BuildPriceDefinition, costTexts, costIcons);
			
			icon.color = Color.black;
			iconOutline.enabled = true;
		}
	}
	
	public void SelectHero()
	{		
		if (Locked)
		{
			return;
		}
		
		// An owned hero is sent to the server as the current hero through a queued request and is
		// also set locally right away. An unowned hero opens its detail dialog instead.
		if (Owned)
		{
			//	make the call to server to change the hero
			SyncCurrentHeroCommand command = new SyncCurrentHeroCommand();
			command.hero = heroDefinition.name;
			MonoBehaviorSingleton<RequestQueue>.Instance.AddRequest(command, false);
			
			//	change the current hero
			User.Instance.CurrentHero = heroDefinition.name;
			
			MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.levelInfoSelectHeroSelectUnlocked);			
		}
		else		
		{					
			HeroDetailDialogController heroDetailDialogController = DialogController.Get<HeroDetailDialogController>();
			heroDetailDialogController.ShowWithHeroDefinition(heroDefinition);
			
			MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.levelInfoSelectHeroSelectLocked);
		}																									
	}
	
	public bool Owned
	{
		get
		{
			// A hero counts as owned when the user has progress stored under its name.
			return !(User.Instance.heroProgresses.ValueForKey(heroDefinition.name) == null);
		}
	}
	
	public List<HeroDefinition> RequiredHeroDefinitions
	{
		get
		{
			// Returns null when no dialog is linked or no level is set, which leaves the hero
			// unlocked.
			if (levelInfoDialogController == null || Session.LevelDefinition == null)
			{
				return null;
			}
			return Session.LevelDefinition.RequiredHeroDefinitions;
		}
	}
	
	public bool Locked
	{
		get
		{
			// A null required list locks nothing. A non-null list locks every hero it does not
			// contain, so an empty list locks all heroes.
			if (RequiredHeroDefinitions == null)
			{
				return false;
			}
			
			return !RequiredHeroDefinitions.Contains(heroDefinition);
		}
	}
}
