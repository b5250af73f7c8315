/*
 * Holds inspector-assigned audio clips for menus, dialogs, music and gameplay cues, some singly
 * and some as lists. SoundStrings uses reflection over the public fields to collect the name of
 * every assigned clip into a set. A new public field of type AudioClip or List<AudioClip> is
 * therefore included without any other change.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class Sounds : MonoBehaviour
{
	public AudioClip defaultComboCallout;

	public AudioClip defaultLevelMusic;

	public AudioClip gameEntryBanner;

	public AudioClip gamePause;

	public AudioClip endlessSubwave;

	public AudioClip endlessWave;

	public AudioClip heroDetailDialogArrows;

	public AudioClip heroDetailDialogBuild;

	public AudioClip heroDetailDialogEvolveUpgrade;

	public AudioClip heroDetailDialogSuitUpgrade;

	public AudioClip heroDetailDialogModuleUpgrade;

	public AudioClip heroDetailDialogSliderGoDown;

	public AudioClip heroDetailDialogSliderGoUp;

	public AudioClip levelInfoPlaySuccess;

	public AudioClip levelInfoPlayFail;

	public AudioClip levelInfoUpgrade;

	public AudioClip levelInfoSelectHeroSelectUnlocked;

	public AudioClip levelInfoSelectHeroSelectLocked;

	public AudioClip levelUnlockedSelect;

	public AudioClip levelLockedSelect;

	public AudioClip levelGatedSelect;

	public AudioClip levelUnlocked;

	public AudioClip helpShow;

	public AudioClip homeSceneHeroButton;

	public AudioClip musicHome;

	public List<AudioClip> musicMapsRandom;

	public AudioClip mysteryChestReveal;

	public AudioClip levelCompletedBonusItem;

	public AudioClip levelCompleteBonusRow;

	public AudioClip levelCompleteStarEntrance;

	public List<AudioClip> levelCompleteSequence;

	public AudioClip levelCompleteContinue;

	public AudioClip levelCompleteReplay;

	public List<AudioClip> levelDefeatSequence;

	public AudioClip levelDefeatContinueButton;

	public AudioClip levelDefeatReplayButton;

	public AudioClip levelDefeatMysteryButton;

	public AudioClip pauseDialogButtonClick;

	public AudioClip questCollect;

	public AudioClip regionSelect;

	public AudioClip regionEnterSuccess;

	public AudioClip regionEnterFail;

	public AudioClip regionDifficultySlideDown;

	public AudioClip regionDifficultySlideUp;

	public AudioClip regionDifficultySelectSuccess;

	public AudioClip regionDifficultySelectFail;

	public AudioClip reviveDialogContinueButton;

	public AudioClip reviveDialogReviveButton;

	public AudioClip settingsButtonClick;

	public AudioClip settingsToggleOn;

	public AudioClip settingsToggleOff;

	public AudioClip storeSoftCurrencyButton;

	public AudioClip storePremiumCurrencyButton;

	public AudioClip storeMysteryButton;

	public AudioClip transitionBetweenScenes;

	public AudioClip toastCompletedQuest;

	public AudioClip toastUnlockedDifficulty;

	public AudioClip toastUnlockedRegion;

	public AudioClip tossDistanceIncrease;

	public AudioClip tossTextShow;

	public HashSet<string> SoundStrings()
	{
		HashSet<string> soundStrings = new HashSet<string>();
		// GetFields with no flags returns public fields only. Only fields whose declared type is
		// exactly AudioClip or List<AudioClip> are read, so an AudioClip array would be ignored.
		FieldInfo[] fields = GetType().GetFields();
		foreach (FieldInfo fieldInfo in fields)
		{
			if (fieldInfo.FieldType == typeof(List<AudioClip>))
			{
				List<AudioClip> audioClips = fieldInfo.GetValue(this) as List<AudioClip>;
				// An unassigned list is skipped rather than enumerated.
				if (audioClips == null)
				{
					continue;
				}
				foreach (AudioClip clip in audioClips)
				{
					// Unity's overloaded comparison also treats destroyed clips as null, so those
					// are skipped too.
					if (!(clip == null))
					{
						// The set drops duplicate names: a clip assigned to two fields appears
						// once.
						soundStrings.Add(clip.name);
					}
				}
			}
			if (fieldInfo.FieldType == typeof(AudioClip))
			{
				AudioClip audioClip = fieldInfo.GetValue(this) as AudioClip;
				if (!(audioClip == null))
				{
					soundStrings.Add(audioClip.name);
				}
			}
		}
		return soundStrings;
	}
}
