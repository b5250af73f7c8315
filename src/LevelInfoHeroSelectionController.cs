/*
 * Acts as the scroll delegate for the level dialog's hero selection list. It supplies one
 * fixed-height cell per hero definition, each set up by a table cell controller that links back to
 * the level dialog. Hero definitions are read from metadata once and sorted by display priority.
 * Hero-related dispatch events call Refresh, which asks the scroll view to rebuild its cells.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class LevelInfoHeroSelectionController : MonoBehaviour, IScrollDelegate
{
	public LevelInfoDialogController	levelInfoDialogController;
	public ScrollView					scrollView;
	
	private List<HeroDefinition> 	_heroDefinitions;

	public float CellSize(int index)
	{
		// Every cell is 80 units tall, whatever the index.
		return 80f;
	}
	
	public int CellCount
	{
		get
		{
			return HeroDefinitions.Count;
		}
	}
	
	public GameObject CreateCellAtIndex(int index)
	{
		LevelInfoHeroSelectionTableCellController tableCell = DialogController.Get<LevelInfoHeroSelectionTableCellController>();
		tableCell.SetUpWithHeroDefinition(HeroDefinitions[index], levelInfoDialogController);
		return tableCell.gameObject;
	}
	
	private List<HeroDefinition> HeroDefinitions
	{
		// Built on the first read and reused after that. The negated comparison sorts by
		// displayPriority from highest to lowest, so priorities 1, 5, 3 give 5, 3, 1.
		get
		{
			if (_heroDefinitions != null)
			{
				return _heroDefinitions;
			}
			
			_heroDefinitions = new List<HeroDefinition>(MetaData.Instance.heroDefinitions.Values);
			
			_heroDefinitions.Sort(delegate (HeroDefinition element1, HeroDefinition element2) 
			{ 
				return -element1.displayPriority.CompareTo(element2.displayPriority);
			});
			
			return _heroDefinitions;
			
		}
	}
	
	void Awake()
	{
		// Set in Awake so the delegate is in place before Start or OnEnable ask the view to
		// refresh.
		scrollView.scrollDelegate = this;
	}
	
	void Start()
	{
		Refresh();
		RegisterEvents();
	}
	
	//	gameObject activated
    void OnEnable()
	{
		RegisterEvents();
		Refresh();
	}
	
	//	gameObject deactivated
	void OnDisable()
	{
		UnregisterEvents();
	}
	
	//	Script Destroyed
	void OnDestroy()
	{
		UnregisterEvents();
	}
	
	private void RegisterEvents()
	{
		// Unregistering first keeps each handler subscribed only once, because on first activation
		// both OnEnable and Start call this method.
		UnregisterEvents();

		GameDispatch.Instance.HeroChanged += Refresh;
		GameDispatch.Instance.HeroBuilt += Refresh;
		GameDispatch.Instance.EvolutionChanged += Refresh;
		GameDispatch.Instance.LevelChanged += Refresh;
		GameDispatch.Instance.ArmorChanged += Refresh;
		GameDispatch.Instance.ModuleChanged += Refresh;
	}
	
	private void UnregisterEvents()
	{		
		GameDispatch.Instance.HeroChanged -= Refresh;
		GameDispatch.Instance.HeroBuilt -= Refresh;
		GameDispatch.Instance.EvolutionChanged -= Refresh;
		GameDispatch.Instance.LevelChanged -= Refresh;
		GameDispatch.Instance.ArmorChanged -= Refresh;
		GameDispatch.Instance.ModuleChanged -= Refresh;
    }
	
	/// <summary>
	/// The hero progress argument only lets this method match the dispatch events; it is ignored.
	/// </summary>
	public void Refresh(HeroProgress heroProgress = null)
	{		
		scrollView.RefreshCells();
	}
}
