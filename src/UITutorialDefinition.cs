/*
 * Links a named UI tutorial to the storyboards shown when it starts and ends. Both storyboards are
 * looked up by name in MetaData and cached in private fields on first access.
 */
using UnityEngine;

public class UITutorialDefinition
{
    public string name;

    public bool enabled;

    public string enterStoryBoardName;

    public string exitStoryBoardName;

    private StoryBoardDefinition _enterStoryBoardDefinition;

    private StoryBoardDefinition _exitStoryBoardDefinition;

    public StoryBoardDefinition EnterStoryBoardDefinition
    {
        get
        {
            return MetaData.Instance.storyBoardDefinitions.CachedValueForKey(ref _enterStoryBoardDefinition, enterStoryBoardName);
        }
    }

    public StoryBoardDefinition ExitStoryBoardDefinition
    {
        get
        {
            return MetaData.Instance.storyBoardDefinitions.CachedValueForKey(ref _exitStoryBoardDefinition, exitStoryBoardName);
        }
    }
}
