using System.Collections.Generic;

/// <summary>
/// A quest: count amount of one kind of GameDispatch event, named by goalEvent, for the reward
/// items. Collecting it starts the quest named next; quests no other quest leads to are roots.
/// </summary>
public class QuestDefinition
{
    public string name;
    public string displayName;
    public string iconName;
    public string goalEvent;
    public int amount;
    public Dictionary<string, int> reward;
    public string next;

    private QuestDefinition _nextQuestDefinition;

    public bool Root
    {
        get
        {
            foreach (QuestDefinition questDefinition in MetaData.Instance.questDefinitions.Values)
            {
                if (questDefinition.next == name)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public QuestDefinition NextQuestDefinition
    {
        get
        {
            return MetaData.Instance.questDefinitions.CachedValueForKey(ref _nextQuestDefinition, next);
        }
    }
}
