using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays a chain of story boards. Each showable board is built from its prefab (its texts go to the
/// prefab's TextLocalizers in order, its image to the first Image) and stays until a touch; boards
/// whose required heroes are not owned are skipped. The done action runs after the last board.
/// </summary>
public class StoryBoardController : MonoBehaviorSingleton<StoryBoardController>
{
	private Dictionary<StoryBoardDefinition, GameObject> shownBoards = new Dictionary<StoryBoardDefinition, GameObject>();

	public void PlayStoryBoard(StoryBoardDefinition storyBoardDefinition, VoidDelegate done)
	{
		StartCoroutine(PlayChain(storyBoardDefinition, done));
	}

	/// <summary>
	/// Ends the chain played from this definition: its board goes at once, and neither a later
	/// board nor the done action follows.
	/// </summary>
	public void StopStoryBoard(StoryBoardDefinition storyBoardDefinition)
	{
		GameObject boardObject;
		if (shownBoards.TryGetValue(storyBoardDefinition, out boardObject))
		{
			shownBoards.Remove(storyBoardDefinition);
			Destroy(boardObject);
		}
	}

	private IEnumerator PlayChain(StoryBoardDefinition storyBoardDefinition, VoidDelegate done)
	{
		for (StoryBoardDefinition board = storyBoardDefinition; board != null; board = board.NextStoryBoardDefinition)
		{
			if (board.Showable)
			{
				yield return StartCoroutine(ShowBoard(storyBoardDefinition, board));
				if (!shownBoards.Remove(storyBoardDefinition))
				{
					yield break;
				}
			}
		}

		if (done != null)
		{
			done();
		}
	}

	private IEnumerator ShowBoard(StoryBoardDefinition chain, StoryBoardDefinition board)
	{
		Debug.Log(string.Format("StoryBoard {0}", board.name));

		GameObject boardObject = Object.Instantiate(Resources.Load<GameObject>(board.prefab));
		boardObject.transform.SetParent(transform, false);
		shownBoards[chain] = boardObject;

		string[] texts = { board.text, board.text2, board.text3, board.text4 };
		TextLocalizer[] textLocalizers = boardObject.GetComponentsInChildren<TextLocalizer>();
		for (int i = 0; i < textLocalizers.Length && i < texts.Length; ++i)
		{
			textLocalizers[i].text = texts[i];
		}

		Image image = boardObject.GetComponentInChildren<Image>();
		if (image != null && board.image != null)
		{
			image.sprite = Utility.LoadSprite(board.image);
		}

		// Waits a frame first, so the touch that started the board does not also close it.
		do
		{
			yield return null;
		}
		while (boardObject && !Input.GetMouseButtonDown(0));

		Destroy(boardObject);
	}
}
