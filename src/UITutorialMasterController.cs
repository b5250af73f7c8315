using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the map's UI tutorials, one at a time. Whenever none runs, no dialog is showing and
/// nothing waits in ExecuteQueue, it starts the first tutorial in MetaData's order whose
/// definition is enabled, which the player has not completed and whose ShouldActivate holds. A
/// definition's name is its UITutorial class, added to this object; an idle one stays for the
/// next check and each run gets a fresh one. A completed tutorial is recorded on the user and
/// sent to the server; a cancelled one is not, so it can run again.
/// </summary>
public class UITutorialMasterController : MonoBehaviorSingleton<UITutorialMasterController>
{
	private Dictionary<string, UITutorial> idleUITutorials = new Dictionary<string, UITutorial>();
	private UITutorial currentUITutorial;
	private StoryBoardDefinition playingStoryBoardDefinition;
	private int loadFrame = -1;

	public bool TutorialActivated
	{
		get { return currentUITutorial != null; }
	}

	private void OnEnable()
	{
		MonoBehaviorSingleton<SceneController>.Instance.PreLevelLoad += OnLevelPreLoad;
	}

	private void OnDisable()
	{
		MonoBehaviorSingleton<SceneController>.Instance.PreLevelLoad -= OnLevelPreLoad;
	}

	/// <summary>
	/// A scene load takes effect at the end of a frame, so from the frame the load starts through
	/// the next one the scene being left is not checked.
	/// </summary>
	private void Update()
	{
		if (currentUITutorial != null || Session.User == null || DialogController.DialogsActive || MonoBehaviorSingleton<ExecuteQueue>.Instance.ExecutableOfType<Executable>() != null || Time.frameCount <= loadFrame + 1) return;

		foreach (UITutorialDefinition uiTutorialDefinition in MetaData.Instance.uiTutorialDefinitions.Values)
		{
			if (!uiTutorialDefinition.enabled || User.Instance.UITutorialsCompleted.Contains(uiTutorialDefinition.name)) continue;

			UITutorial uiTutorial = idleUITutorials.ValueForKey(uiTutorialDefinition.name);
			if (uiTutorial == null)
			{
				uiTutorial = (UITutorial)gameObject.AddComponent(Type.GetType(uiTutorialDefinition.name));
				idleUITutorials[uiTutorialDefinition.name] = uiTutorial;
			}

			if (uiTutorial.Activatable)
			{
				idleUITutorials.Remove(uiTutorialDefinition.name);
				currentUITutorial = uiTutorial;
				StartCoroutine(RunTutorial(uiTutorialDefinition, uiTutorial));
				return;
			}
		}
	}

	/// <summary>
	/// The tutorial is recorded before the exit story board, so a scene load during the board does
	/// not lose it.
	/// </summary>
	private IEnumerator RunTutorial(UITutorialDefinition uiTutorialDefinition, UITutorial uiTutorial)
	{
		yield return PlayStoryBoard(uiTutorialDefinition.EnterStoryBoardDefinition);
		yield return uiTutorial.Run();

		if (!uiTutorial.Cancelled)
		{
			User.Instance.UITutorialsCompleted.Add(uiTutorialDefinition.name);
			MonoBehaviorSingleton<RequestQueue>.Instance.AddRequest(new CompleteUITutorialCommand(uiTutorialDefinition.name));
			yield return PlayStoryBoard(uiTutorialDefinition.ExitStoryBoardDefinition);
		}

		EndTutorial();
	}

	private IEnumerator PlayStoryBoard(StoryBoardDefinition storyBoardDefinition)
	{
		if (storyBoardDefinition == null) yield break;

		playingStoryBoardDefinition = storyBoardDefinition;
		bool done = false;
		MonoBehaviorSingleton<StoryBoardController>.Instance.PlayStoryBoard(storyBoardDefinition, () => done = true);
		while (!done)
		{
			yield return null;
		}
	}

	/// <summary>
	/// A tutorial that persists keeps running in the next scene; any other is cancelled, with the
	/// story board it plays.
	/// </summary>
	private void OnLevelPreLoad()
	{
		loadFrame = Time.frameCount;
		if (currentUITutorial != null && !currentUITutorial.PersistsBetweenScenes)
		{
			StopAllCoroutines();
			currentUITutorial.Cancel();
			if (playingStoryBoardDefinition != null)
			{
				MonoBehaviorSingleton<StoryBoardController>.Instance.StopStoryBoard(playingStoryBoardDefinition);
			}
			EndTutorial();
		}
	}

	private void EndTutorial()
	{
		Destroy(currentUITutorial);
		currentUITutorial = null;
	}
}
