/// <summary>
/// The player's count toward one quest. During a battle it listens for the one GameDispatch event
/// its definition names (ObstacleWasHit, AbilityActivated or LevelChanged) and counts each.
/// </summary>
public class QuestProgress
{
    public string questName;
    public int count;
    public bool collected;

    private QuestDefinition _questDefinition;

    public QuestDefinition QuestDefinition
    {
        get
        {
            return MetaData.Instance.questDefinitions.CachedValueForKey(ref _questDefinition, questName);
        }
    }

    public bool Collected
    {
        get
        {
            return collected;
        }
    }

    public bool Collectible
    {
        get
        {
            return !collected && count >= QuestDefinition.amount;
        }
    }

    public void RegisterGameEvents()
    {
        UnregisterGameEvents();
        switch (QuestDefinition.goalEvent)
        {
            case "ObstacleWasHit":
                Singleton<GameDispatch>.Instance.ObstacleWasHit += OnObstacleWasHit;
                break;
            case "AbilityActivated":
                Singleton<GameDispatch>.Instance.AbilityActivated += OnHeroEvent;
                break;
            case "LevelChanged":
                Singleton<GameDispatch>.Instance.LevelChanged += OnHeroEvent;
                break;
        }
    }

    public void UnregisterGameEvents()
    {
        Singleton<GameDispatch>.Instance.ObstacleWasHit -= OnObstacleWasHit;
        Singleton<GameDispatch>.Instance.AbilityActivated -= OnHeroEvent;
        Singleton<GameDispatch>.Instance.LevelChanged -= OnHeroEvent;
    }

    private void OnObstacleWasHit(ActorController actorController, ResolveAttackResponse resolveAttackResponse)
    {
        CountEvent();
    }

    private void OnHeroEvent(HeroProgress heroProgress)
    {
        CountEvent();
    }

    /// <summary>
    /// Counting stops at the goal, and a collected quest counts no more.
    /// </summary>
    private void CountEvent()
    {
        if (!collected && count < QuestDefinition.amount)
        {
            count++;
        }
    }

    /// <summary>
    /// Grants the reward, shows what was obtained, records the quest as completed and starts the
    /// next quest of the chain. Returns false while the quest is not collectible.
    /// </summary>
    public bool Collect()
    {
        if (!Collectible)
        {
            return false;
        }
        collected = true;
        User.Instance.QuestsCompleted.Add(questName);
        Utility.UpdateItemCounts(QuestDefinition.reward, true, "Quest");
        QuestDefinition nextQuestDefinition = QuestDefinition.NextQuestDefinition;
        if (nextQuestDefinition != null)
        {
            User.Instance.QuestProgresses[nextQuestDefinition.name] = new QuestProgress() { questName = nextQuestDefinition.name };
        }
        Utility.ShowDialogForPurchase(QuestDefinition.reward, null, null, QuestDefinition.iconName);
        return true;
    }
}
