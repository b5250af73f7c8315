using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays a chain of story boards. Each showable board is built from its prefab (its texts go to the
/// prefab's TextLocalizers in order, its image to the first Image) and stays until a touch; boards
/// whose required heroes are not owned are skipped. The done action runs after the last board.
/// </summary>
public class StoryBoardController : MonoBehaviorSingleton<StoryBoardController>
{
	public void PlayStoryBoard(StoryBoardDefinition storyBoardDefinition, VoidDelegate done)
	{
		StartCoroutine(PlayChain(storyBoardDefinition, done));
	}

	private IEnumerator PlayChain(StoryBoardDefinition storyBoardDefinition, VoidDelegate done)
	{
		for (StoryBoardDefinition board = storyBoardDefinition; board != null; board = board.NextStoryBoardDefinition)
		{
			if (board.Showable)
			{
				yield return StartCoroutine(ShowBoard(board));
			}
		}

		if (done != null)
		{
			done();
		}
	}

	private IEnumerator ShowBoard(StoryBoardDefinition board)
	{
		Debug.Log(string.Format("StoryBoard {0}", board.name));

		GameObject boardObject = (GameObject)Object.Instantiate(Resources.Load<GameObject>(board.prefab));
		boardObject.transform.SetParent(transform, false);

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
		while (!Input.GetMouseButtonDown(0));

		Destroy(boardObject);
	}
}
