/*
 * Runs data-driven tutorial steps. A trigger call builds a TutorialTrigger key, looks it up in a
 * lazily built map from triggers to definitions, and picks an eligible definition; that definition
 * starts at once, or is queued if a step is already running. StartStep sets static input-blocking
 * flags and shows the step's dialog along with its highlight, label arrow and finger overlays.
 * CompleteStep either starts the definition's next step or ends the chain, which clears the
 * overlays, saves a non-repeatable chain and releases a queued definition. Static properties tell
 * other game code which HUD parts to hide or block.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialController : MonoBehaviorSingleton<TutorialController>
{
    /// <summary>
    /// Set by StartStep from the step's allowed inputs, cleared by ClearCurrent, and read through
    /// the getters.
    /// </summary>
    private static bool blockLeftInput;
    public static bool BlockLeftInput
    {
        get { return blockLeftInput; }
    }
    
    private static bool blockRightInput;
    public static bool BlockRightInput
    {
        get { return blockRightInput; }
    }
    
    /// <summary>
    /// blockActions follows the running step. The ability, super-critical and level-up flags follow
    /// whether any range-limiting enemy is tracked.
    /// </summary>
    public static bool blockActions;
    public static bool blockAbilities;
    public static bool blockSuperCritical;
    public static bool blockLevelUp;

    /// <summary>
    /// Holds definitions triggered while a step is running. Each call to CompleteTutorialChain
    /// starts at most one of them.
    /// </summary>
    private Queue<TutorialDefinition> queuedTutorialDefinitions = new Queue<TutorialDefinition>();

    /// <summary>
    /// Overlays of the running step. The highlight, label and finger are kept into the next step
    /// when that step asks for 'previous'.
    /// </summary>
    private TutorialDialogController currentStepTutorialDialogController;
    private HighlightDialogController currentHighlightDialogController;
    private LabelArrowDialogController currentLabelArrowDialogController;
    private FingerDialogController currentFingerDialogController;
    
    /// <summary>
    /// Actor that triggered the chain. It is kept across steps started without a triggerer, so
    /// later steps can still point at it, and it is cleared when the chain ends.
    /// </summary>
    private ActorController currentTriggerer;
    
    /// <summary>
    /// Null means no step is running, so a new trigger starts immediately instead of being queued.
    /// </summary>
    private TutorialDefinition currentTutorialDefinition;
    
    /// <summary>
    /// Built on the first read of TriggerToTutorialDefinitions and then reused, so chains completed
    /// later are filtered at lookup time instead.
    /// </summary>
    private Dictionary<TutorialTrigger, HashSet<TutorialDefinition>> triggerToTutorialDefinitions;

    /// <summary>
    /// Infinity while no range-limiting enemy is tracked; otherwise CheckRangeLimiters sets it to
    /// PlayerConstants.tutorialMaxRange.
    /// </summary>
    public static float maxRange = Mathf.Infinity;

    public void OnEnable()
    {
        RegisterEvents();
    }

    /// <summary>
    /// OnDisable and OnDestroy both unsubscribe. Removing a handler that is not subscribed leaves a
    /// C# event unchanged.
    /// </summary>
    public void OnDisable()
    {
        UnregisterEvents();
    }
    
    public void OnDestroy()
    {
        UnregisterEvents();
    }
    
    /// <summary>
    /// Before a level loads, the running step and its input blocks are dropped. The field is
    /// written directly, so the RefreshHudInput call made by the property setter is skipped.
    /// </summary>
    private void OnLevelPreLoad()
    {
        ClearCurrent();
        _blockHudInput = false;
    }
    
    private void RegisterEvents()
    {
        MonoBehaviorSingleton<SceneController>.Instance.PreLevelLoad += OnLevelPreLoad;
    }

    private void UnregisterEvents()
    {
        MonoBehaviorSingleton<SceneController>.Instance.PreLevelLoad -= OnLevelPreLoad;
    }

    /// <summary>
    /// Hero-keyed trigger. If no definition is eligible nothing happens; otherwise the definition
    /// starts now, or is queued behind the current step.
    /// </summary>
    public void TriggerTutorial(TutorialTriggerType tutorialTriggerType, string hero, string level = null)
    {
        TutorialDefinition tutorialDefinition = TriggeredTutorialDefinition(tutorialTriggerType, hero, level);
        if (tutorialDefinition != null)
        {
            if (currentTutorialDefinition == null)
            {
                StartStep(tutorialDefinition);
            }
            else
            {
                queuedTutorialDefinitions.Enqueue(tutorialDefinition);
            }
        }
    }

    /// <summary>
    /// Keyword-keyed trigger. The triggerer is passed only when the step starts now; a queued
    /// definition is later started without it, so it uses whatever currentTriggerer holds.
    /// </summary>
    public void TriggerTutorial(TutorialTriggerType tutorialTriggerType, string keyword, int direction, string level = null, bool healthVisible = false, ActorController triggerer = null)
    {
        TutorialDefinition tutorialDefinition = TriggeredTutorialDefinition(tutorialTriggerType, keyword, direction, level, healthVisible);
        if (tutorialDefinition != null)
        {
            if (currentTutorialDefinition == null)
            {
                StartStep(tutorialDefinition, triggerer);
            }
            else
            {
                queuedTutorialDefinitions.Enqueue(tutorialDefinition);
            }
        }
    }

    /// <summary>
    /// Builds a lookup key from the trigger type, keyword, direction, level and health visibility,
    /// leaving hero unset.
    /// </summary>
    public TutorialDefinition TriggeredTutorialDefinition(TutorialTriggerType tutorialTriggerType, string keyword = null, int direction = 0, string level = null, bool healthVisible = false)
    {
        TutorialTrigger tutorialTrigger = new TutorialTrigger();
        tutorialTrigger.trigger = tutorialTriggerType;
        tutorialTrigger.keyword = keyword;
        tutorialTrigger.direction = direction;
        tutorialTrigger.level = level;
        tutorialTrigger.healthVisible = healthVisible;
        return TriggeredTutorialDefinition(tutorialTrigger);
    }
    
    /// <summary>
    /// Builds a lookup key from the trigger type, hero and level only.
    /// </summary>
    public TutorialDefinition TriggeredTutorialDefinition(TutorialTriggerType tutorialTriggerType, string hero = null, string level = null)
    {
        TutorialTrigger tutorialTrigger = new TutorialTrigger();
        tutorialTrigger.trigger = tutorialTriggerType;
        tutorialTrigger.hero = hero;
        tutorialTrigger.level = level;
        return TriggeredTutorialDefinition(tutorialTrigger);
    }

    /// <summary>
    /// Returns the first definition in the set that passes two checks: its chain is not complete
    /// (repeatable definitions skip this check), and its parent chain, if it names one, is
    /// complete. For example, a set holding A (non-repeatable, chain done) and B (parent chain
    /// done) skips A and returns B. HashSet order is undefined, so when several definitions qualify
    /// the winner is not fixed.
    /// </summary>
    public TutorialDefinition TriggeredTutorialDefinition(TutorialTrigger tutorialTrigger)
    {
        // A null set means no definition is mapped to this trigger.
        HashSet<TutorialDefinition> tutorialDefinitions = TriggerToTutorialDefinitions.ValueForKey(tutorialTrigger);
        if (tutorialDefinitions == null) return null;
        
        foreach (TutorialDefinition definition in tutorialDefinitions)
        {
            if (!definition.repeatable && TutorialChainComplete(definition.chainName)) continue;
            if (definition.parentChainName != null && !TutorialChainComplete(definition.parentChainName)) continue;
            return definition;
        }
        
        return null;
    }
    
    /// <summary>
    /// A chain counts as complete if it appears in either of two lists: the user's
    /// tutorialsCompleted or the battle report builder's completedTutorialChains. A null list is
    /// treated as not containing it.
    /// </summary>
    private static bool TutorialChainComplete(string chainName)
    {
        if (User.Instance.tutorialsCompleted != null && User.Instance.tutorialsCompleted.Contains(chainName))
        {
            return true;
        }
        if (GameController.gameController.battleReportBuilder.completedTutorialChains != null && GameController.gameController.battleReportBuilder.completedTutorialChains.Contains(chainName))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The definition becomes current first, so any trigger that arrives from here on is queued
    /// rather than starting a second step.
    /// </summary>
    private void StartStep(TutorialDefinition tutorialDefinition, ActorController triggerer = null)
    {
        currentTutorialDefinition = tutorialDefinition;

        // The start tracking request is sent with true; CompleteStep sends trackCompleteId with
        // false.
        if (!string.IsNullOrEmpty(tutorialDefinition.trackStartId))
        {
            MonoBehaviorSingleton<RequestQueue>.Instance.AddRequest(new TutorialTrackCommand(tutorialDefinition.trackStartId, true));
        }
        
        if (tutorialDefinition.prefabName != null)
        {
            currentStepTutorialDialogController = DialogController.Get<TutorialDialogController>(tutorialDefinition.prefabName);
            currentStepTutorialDialogController.SetTutorialDefinition(tutorialDefinition);
            currentStepTutorialDialogController.Show();
        }
        
        // Allowed inputs map to blocks as follows: all clears both sides, none blocks both, left
        // blocks only the right side, and right blocks only the left side. Any other value blocks
        // both.
        blockActions = true;
        if (tutorialDefinition.inputsAllowed == TutorialAllowedInputs.all)
        {
            blockLeftInput = blockRightInput = false;
        }
        else if (tutorialDefinition.inputsAllowed == TutorialAllowedInputs.none)
        {
            blockLeftInput = blockRightInput = true;
        }
        else
        {
            blockLeftInput = tutorialDefinition.inputsAllowed != TutorialAllowedInputs.left;
            blockRightInput = tutorialDefinition.inputsAllowed != TutorialAllowedInputs.right;
        }

        if (GameController.playerController != null)
        {
            // Drops attacks queued before the step began.
            GameController.playerController.attackQueue.Clear();
        }
        
        // The setter also calls RefreshHudInput, so HUD input is blocked at once.
        BlockHudInput = true;

        SetUpHighlight(tutorialDefinition, triggerer);
        SetUpLabel(tutorialDefinition, triggerer);
        SetUpFinger(tutorialDefinition);

        // Moved to last sibling after the overlays are created, so the step dialog is ordered
        // after them.
        if (currentStepTutorialDialogController != null)
        {
            currentStepTutorialDialogController.transform.SetAsLastSibling();
        }
    }

    /// <summary>
    /// A 'previous' type keeps the current highlight; any other type dismisses it first. 'none'
    /// shows nothing, although the dismissed dialog stays referenced in the field.
    /// </summary>
    private void SetUpHighlight(TutorialDefinition tutorialDefinition, ActorController triggerer)
    {
        if (tutorialDefinition.highlightType != TutorialHighlightType.previous)
        {
            if (currentHighlightDialogController != null)
            {
                currentHighlightDialogController.Dismiss();
                // Cleared together with the dismissed highlight. The comboMeter branch below sets
                // it back to true.
                HighlightingComboMeter = false;
            }
        }

        if(tutorialDefinition.highlightType != TutorialHighlightType.none && tutorialDefinition.highlightType != TutorialHighlightType.previous)
        {
            currentHighlightDialogController = DialogController.Get<HighlightDialogController>();
        }

        // Only a non-null triggerer replaces the stored one. Steps started by CompleteStep or from
        // the queue therefore keep pointing at the chain's triggerer.
        if (triggerer != null)
        {
            currentTriggerer = triggerer;
        }
        
        // Triggerer-based types need a stored triggerer. Without one, no branch matches and no
        // highlight is shown.
        if (tutorialDefinition.highlightType == TutorialHighlightType.triggerer && currentTriggerer != null)
        {
            currentHighlightDialogController.ShowForInGameHighlightable(currentTriggerer);
        }
        else if (tutorialDefinition.highlightType == TutorialHighlightType.player)
        {
            currentHighlightDialogController.ShowForInGameHighlightable(GameController.playerController);
        }
        else if (tutorialDefinition.highlightType == TutorialHighlightType.rangeMeter)
        {
            RangeIndicatorController rangeIndicatorController = FindObjectOfType<RangeIndicatorController>();
            currentHighlightDialogController.ShowForInGameHighlightable(rangeIndicatorController);
            // Marks the range meter as shown, which makes ShouldHideRangeMeter false. Nothing here
            // resets that flag.
            RangeMeterHighlighted();
        }
        else if (tutorialDefinition.highlightType == TutorialHighlightType.rangeMeterLeft)
        {
            RangeIndicatorController rangeIndicatorController = FindObjectOfType<RangeIndicatorController>();
            currentHighlightDialogController.ShowForInGameHighlightable(rangeIndicatorController.leftRangeIndicatorController);
            RangeMeterHighlighted();
        }
        else if (tutorialDefinition.highlightType == TutorialHighlightType.rangeMeterRight)
        {
            RangeIndicatorController rangeIndicatorController = FindObjectOfType<RangeIndicatorController>();
            currentHighlightDialogController.ShowForInGameHighlightable(rangeIndicatorController.rightRangeIndicatorController);
            RangeMeterHighlighted();
        }
        else if (tutorialDefinition.highlightType == TutorialHighlightType.rangeMeterAbility)
        {
            RangeIndicatorController rangeIndicatorController = FindObjectOfType<RangeIndicatorController>();
            currentHighlightDialogController.ShowForInGameHighlightable(rangeIndicatorController.ability);
            RangeMeterHighlighted();
        }
        else if (tutorialDefinition.highlightType == TutorialHighlightType.screenLeft)
        {
            // Viewport rects cover the full height and one half of the width: x from 0 to 0.5 for
            // the left half, and x from 0.5 to 1 for the right half.
            currentHighlightDialogController.ShowForViewPortRect(new Rect(0.0f, 0.0f, 0.5f, 1.0f), new RectOffset(), false);
        }
        else if (tutorialDefinition.highlightType == TutorialHighlightType.screenRight)
        {
            currentHighlightDialogController.ShowForViewPortRect(new Rect(0.5f, 0.0f, 0.5f, 1.0f), new RectOffset(), false);
        }
        else if (tutorialDefinition.highlightType == TutorialHighlightType.triggererHealth && currentTriggerer != null)
        {
            EnemyHealthBarController enemyHealthbarController = currentTriggerer.GetComponentInChildren<EnemyHealthBarController>();
            currentHighlightDialogController.ShowForInGameHighlightable(enemyHealthbarController);
        }
        else if (tutorialDefinition.highlightType == TutorialHighlightType.triggererSequence && currentTriggerer != null)
        {
            SequenceArrowsController sequenceArrowsController = currentTriggerer.GetComponentInChildren<SequenceArrowsController>();
            currentHighlightDialogController.ShowForInGameHighlightable(sequenceArrowsController);
        }
        else if (tutorialDefinition.highlightType == TutorialHighlightType.goalMeter)
        {
            GoalMeter goalMeter = FindObjectOfType<GoalMeter>();
            currentHighlightDialogController.ShowForInGameHighlightable(goalMeter);
            GoalMeterHighlighted();
        }
        else if (tutorialDefinition.highlightType == TutorialHighlightType.playerHealth)
        {
            PlayerHealthBarController playerHealthBarController = FindObjectOfType<PlayerHealthBarController>();
            currentHighlightDialogController.ShowForInGameHighlightable(playerHealthBarController);
            PlayerHealthHighlighted();
        }
        else if (tutorialDefinition.highlightType == TutorialHighlightType.comboMeter)
        {
            ComboMeterController comboMeterController = FindObjectOfType<ComboMeterController>();
            currentHighlightDialogController.ShowForInGameHighlightable(comboMeterController);
            HighlightingComboMeter = true;
        }
        else if (tutorialDefinition.highlightType == TutorialHighlightType.triggererDuelerSequence && currentTriggerer != null)
        {
            DuelerSequenceController duelerSequenceController = currentTriggerer.GetComponentInChildren<DuelerSequenceController>();
            currentHighlightDialogController.ShowForInGameHighlightable(duelerSequenceController);
        }
        else if (tutorialDefinition.highlightType == TutorialHighlightType.topRightHud)
        {
            // The HUD object is found by name. If it is missing nothing is highlighted, but the
            // top-right HUD is still marked as shown.
            GameObject topRightHudContainerObject = GameObject.Find("TopRightHud");
            InGameHighlightableRectTransform inGameHighlightableRectTransform = null;
            if (topRightHudContainerObject != null)
            {
                inGameHighlightableRectTransform = topRightHudContainerObject.GetComponent<InGameHighlightableRectTransform>();
                currentHighlightDialogController.ShowForInGameHighlightable(inGameHighlightableRectTransform);
            }
            TopRightHudHighlighted();
        }
    }

    /// <summary>
    /// Follows the same rules as SetUpHighlight, using the label type and passing the label text.
    /// It also stores a non-null triggerer, so a step with only a label still updates
    /// currentTriggerer.
    /// </summary>
    private void SetUpLabel(TutorialDefinition tutorialDefinition, ActorController triggerer)
    {
        if (tutorialDefinition.labelType != TutorialLabelType.previous)
        {
            if (currentLabelArrowDialogController != null)
            {
                currentLabelArrowDialogController.Dismiss();
                LabelingComboMeter = false;
            }
        }

        if (tutorialDefinition.labelType != TutorialLabelType.none && tutorialDefinition.labelType != TutorialLabelType.previous)
        {
            currentLabelArrowDialogController = DialogController.Get<LabelArrowDialogController>();
        }

        if (triggerer != null)
        {
            currentTriggerer = triggerer;
        }
        
        if (tutorialDefinition.labelType == TutorialLabelType.triggerer && currentTriggerer != null)
        {
            currentLabelArrowDialogController.ShowForInGameLabelable(currentTriggerer, tutorialDefinition.labelText);
        }
        else if (tutorialDefinition.labelType == TutorialLabelType.player)
        {
            currentLabelArrowDialogController.ShowForInGameLabelable(GameController.playerController, tutorialDefinition.labelText);
        }
        else if (tutorialDefinition.labelType == TutorialLabelType.rangeMeter)
        {
            RangeIndicatorController rangeIndicatorController = FindObjectOfType<RangeIndicatorController>();
            currentLabelArrowDialogController.ShowForInGameLabelable(rangeIndicatorController, tutorialDefinition.labelText);
            RangeMeterHighlighted();
        }
        else if (tutorialDefinition.labelType == TutorialLabelType.rangeMeterLeft)
        {
            RangeIndicatorController rangeIndicatorController = FindObjectOfType<RangeIndicatorController>();
            currentLabelArrowDialogController.ShowForInGameLabelable(rangeIndicatorController.leftRangeIndicatorController, tutorialDefinition.labelText);
            RangeMeterHighlighted();
        }
        else if (tutorialDefinition.labelType == TutorialLabelType.rangeMeterRight)
        {
            RangeIndicatorController rangeIndicatorController = FindObjectOfType<RangeIndicatorController>();
            currentLabelArrowDialogController.ShowForInGameLabelable(rangeIndicatorController.rightRangeIndicatorController, tutorialDefinition.labelText);
            RangeMeterHighlighted();
        }
        else if (tutorialDefinition.labelType == TutorialLabelType.rangeMeterAbility)
        {
            RangeIndicatorController rangeIndicatorController = FindObjectOfType<RangeIndicatorController>();
            currentLabelArrowDialogController.ShowForInGameLabelable(rangeIndicatorController.ability, tutorialDefinition.labelText);
            RangeMeterHighlighted();
        }
        else if (tutorialDefinition.labelType == TutorialLabelType.screenLeft)
        {
            // The positions are the centres of the left and right screen halves: (0.25, 0.5) and
            // (0.75, 0.5) in viewport units.
            currentLabelArrowDialogController.ShowForViewPortPosition(new Vector2(0.25f, 0.5f), tutorialDefinition.labelText);
        }
        else if (tutorialDefinition.labelType == TutorialLabelType.screenRight)
        {
            currentLabelArrowDialogController.ShowForViewPortPosition(new Vector2(0.75f, 0.5f), tutorialDefinition.labelText);
        }
        else if (tutorialDefinition.labelType == TutorialLabelType.triggererHealth && currentTriggerer != null)
        {
            EnemyHealthBarController enemyHealthbarController = currentTriggerer.GetComponentInChildren<EnemyHealthBarController>();
            currentLabelArrowDialogController.ShowForInGameLabelable(enemyHealthbarController, tutorialDefinition.labelText);
        }
        else if (tutorialDefinition.labelType == TutorialLabelType.triggererSequence && currentTriggerer != null)
        {
            SequenceArrowsController sequenceArrowsController = currentTriggerer.GetComponentInChildren<SequenceArrowsController>();
            currentLabelArrowDialogController.ShowForInGameLabelable(sequenceArrowsController, tutorialDefinition.labelText);
        }
        else if (tutorialDefinition.labelType == TutorialLabelType.goalMeter)
        {
            GoalMeter goalMeter = FindObjectOfType<GoalMeter>();
            currentLabelArrowDialogController.ShowForInGameLabelable(goalMeter, tutorialDefinition.labelText);
            GoalMeterHighlighted();
        }
        else if (tutorialDefinition.labelType == TutorialLabelType.playerHealth)
        {
            PlayerHealthBarController playerHealthBarController = FindObjectOfType<PlayerHealthBarController>();
            currentLabelArrowDialogController.ShowForInGameLabelable(playerHealthBarController, tutorialDefinition.labelText);
            PlayerHealthHighlighted();
        }
        else if (tutorialDefinition.labelType == TutorialLabelType.comboMeter)
        {
            ComboMeterController comboMeterController = FindObjectOfType<ComboMeterController>();
            currentLabelArrowDialogController.ShowForInGameLabelable(comboMeterController, tutorialDefinition.labelText);
            LabelingComboMeter = true;
        }
        else if (tutorialDefinition.labelType == TutorialLabelType.triggererDuelerSequence && currentTriggerer != null)
        {
            DuelerSequenceController duelerSequenceController = currentTriggerer.GetComponentInChildren<DuelerSequenceController>();
            currentLabelArrowDialogController.ShowForInGameLabelable(duelerSequenceController, tutorialDefinition.labelText);
        }
        else if (tutorialDefinition.labelType == TutorialLabelType.topRightHud)
        {
            GameObject topRightHudContainerObject = GameObject.Find("TopRightHud");
            InGameHighlightableRectTransform inGameHighlightableRectTransform = null;
            if (topRightHudContainerObject != null)
            {
                inGameHighlightableRectTransform = topRightHudContainerObject.GetComponent<InGameHighlightableRectTransform>();
                currentLabelArrowDialogController.ShowForInGameLabelable(inGameHighlightableRectTransform, tutorialDefinition.labelText);
            }
            TopRightHudHighlighted();
        }
    }
    
    /// <summary>
    /// The finger follows the same 'previous' and 'none' rules, but has no target and uses only the
    /// finger type.
    /// </summary>
    private void SetUpFinger(TutorialDefinition tutorialDefinition)
    {
        if (tutorialDefinition.fingerType != TutorialFingerType.previous)
        {
            if (currentFingerDialogController != null)
            {
                currentFingerDialogController.Dismiss();
            }
        }

        if (tutorialDefinition.fingerType != TutorialFingerType.none && tutorialDefinition.fingerType != TutorialFingerType.previous)
        {
            currentFingerDialogController = DialogController.Get<FingerDialogController>();
            currentFingerDialogController.ShowForFingerType(tutorialDefinition.fingerType);
        }
    }
    
    /// <summary>
    /// Ends the running step. The definition is kept in a local variable before ClearCurrent nulls
    /// the field. With no step running, the method only clears the input blocks and returns.
    /// </summary>
    public void CompleteStep()
    {
        TutorialDefinition completedTutorialDefinition = currentTutorialDefinition;

        if (currentStepTutorialDialogController != null)
        {
            currentStepTutorialDialogController.Dismiss();
            currentStepTutorialDialogController = null;
        }
        // Input blocks are cleared before deciding what comes next; StartStep sets them again if
        // another step follows.
        ClearCurrent();

        if (completedTutorialDefinition == null) return;

        if (!string.IsNullOrEmpty(completedTutorialDefinition.trackCompleteId))
        {
            MonoBehaviorSingleton<RequestQueue>.Instance.AddRequest(new TutorialTrackCommand(completedTutorialDefinition.trackCompleteId, false));
        }
        
        Singleton<GameDispatch>.Instance.OnTutorialStepCompleted(completedTutorialDefinition);

        // This was the last step of the chain. All overlays are dismissed, HUD input is unblocked,
        // the triggerer is forgotten, and enemies that can still trigger a tutorial are added back
        // as range limiters.
        if (completedTutorialDefinition.NextStepTutorialDefinition == null)
        {
            LabelingComboMeter = false;
            HighlightingComboMeter = false;
            if (currentHighlightDialogController != null)
            {
                currentHighlightDialogController.Dismiss();
            }

            if (currentLabelArrowDialogController != null)
            {
                currentLabelArrowDialogController.Dismiss();
            }

            if (currentFingerDialogController != null)
            {
                currentFingerDialogController.Dismiss();
            }

            BlockHudInput = false;
            
            currentTriggerer = null;
            // The HashSet ignores enemies that are already tracked, but CheckRangeLimiters still
            // runs once per enemy.
            AddAllEnemies();

            // Only a non-repeatable chain is saved and releases the next queued definition, so
            // queued steps wait through a repeatable chain that ends. It comes last, so the step
            // it starts keeps its input block.
            if (!completedTutorialDefinition.repeatable)
            {
                CompleteTutorialChain(completedTutorialDefinition.chainName, completedTutorialDefinition.saveProgressImmediately);
            }
        }
        else
        {
            // Mid-chain steps start without a triggerer, so they keep currentTriggerer. Overlays
            // marked 'previous' carry over into the next step.
            StartStep(completedTutorialDefinition.NextStepTutorialDefinition);
        }
    }
    
    /// <summary>
    /// Resets only the per-step input flags and the current definition. Overlays, the HUD block and
    /// currentTriggerer are left to the caller.
    /// </summary>
    private void ClearCurrent()
    {
        blockLeftInput = false;
        blockRightInput = false;
        blockActions = false;
        
        currentTutorialDefinition = null;
    }

    /// <summary>
    /// Reports the chain only when both a chain name and the battle report builder exist. Queue
    /// release and RefreshAll(true) happen either way.
    /// </summary>
    private void CompleteTutorialChain(string chainName, bool saveImmediately = false)
    {
        if (chainName != null && GameController.gameController.battleReportBuilder != null)
        {
            GameController.gameController.battleReportBuilder.CompleteTutorialChain(chainName, saveImmediately);
        }

        // Only one queued definition starts here; the rest wait for the next chain to finish. One
        // whose chain has been finished since it was queued is dropped.
        while (queuedTutorialDefinitions.Count > 0)
        {
            TutorialDefinition nextTutorialDefinition = queuedTutorialDefinitions.Dequeue();
            if (!nextTutorialDefinition.repeatable && TutorialChainComplete(nextTutorialDefinition.chainName)) continue;
            StartStep(nextTutorialDefinition);
            break;
        }
        // Runs whether or not a queued step was started.
        GameController.gameController.RefreshAll(true);
    }

    /// <summary>
    /// Groups definitions under keys the dictionary treats as equal. It skips non-repeatable
    /// definitions whose chain the user has already completed, and those whose trigger is none. For
    /// example, two definitions with equal triggers share one set. If the metadata dictionary is
    /// null, the empty map is still cached and returned on later reads.
    /// </summary>
    public Dictionary<TutorialTrigger, HashSet<TutorialDefinition>> TriggerToTutorialDefinitions
    {
        get
        {
            if (triggerToTutorialDefinitions != null) return triggerToTutorialDefinitions;

            triggerToTutorialDefinitions = new Dictionary<TutorialTrigger, HashSet<TutorialDefinition>>();

            if (MetaData.Instance.tutorialDefinitions == null) return triggerToTutorialDefinitions;
            
            foreach (KeyValuePair<string, TutorialDefinition> pair in MetaData.Instance.tutorialDefinitions)
            {
                TutorialDefinition tutorialDefinition = pair.Value;
                
                if (!tutorialDefinition.repeatable && User.Instance.tutorialsCompleted != null && User.Instance.tutorialsCompleted.Contains(tutorialDefinition.chainName)) continue;
                if (tutorialDefinition.trigger == TutorialTriggerType.none) continue;

                if (!triggerToTutorialDefinitions.ContainsKey(tutorialDefinition.TutorialTrigger))
                {
                    triggerToTutorialDefinitions[tutorialDefinition.TutorialTrigger] = new HashSet<TutorialDefinition>();
                }

                triggerToTutorialDefinitions[tutorialDefinition.TutorialTrigger].Add(tutorialDefinition);
            }

            return triggerToTutorialDefinitions;
        }
    }

    /// <summary>
    /// Enemies that can trigger an intro or in-range tutorial. While any is tracked, the player's
    /// range and several features are limited.
    /// </summary>
    private HashSet<EnemyController> rangeLimiters = new HashSet<EnemyController>();

    /// <summary>
    /// Limits are recomputed on every call, even when the enemy is not added.
    /// </summary>
    public void EnemyAdded(EnemyController enemyController)
    {
        if (enemyController.CanTriggerTutorial(TutorialTriggerType.enemyIntro) || enemyController.CanTriggerTutorial(TutorialTriggerType.enemyInRange))
        {
            rangeLimiters.Add(enemyController);
        }
        CheckRangeLimiters();
    }

    public void EnemyRemoved(EnemyController enemyController)
    {
        // Removing an untracked enemy does nothing, but the limits are recomputed anyway.
        rangeLimiters.Remove(enemyController);
        CheckRangeLimiters();
    }
    
    public void AddAllEnemies()
    {
        // With no obstacle movement controller there are no enemies to add.
        if (GameController.obstacleMovementController == null) return;
        
        foreach (EnemyController enemyController in GameController.obstacleMovementController.EnemyControllers)
        {
            EnemyAdded(enemyController);
        }
    }

    /// <summary>
    /// For example, one tracked enemy sets maxRange to PlayerConstants.tutorialMaxRange and all
    /// three block flags to true. Zero tracked enemies give Infinity and false.
    /// </summary>
    private void CheckRangeLimiters()
    {
        if (rangeLimiters.Count > 0)
        {
            maxRange = PlayerConstants.tutorialMaxRange;
        }
        else
        {
            maxRange = Mathf.Infinity;
        }
        blockAbilities = rangeLimiters.Count > 0;
        blockSuperCritical = rangeLimiters.Count > 0;
        blockLevelUp = rangeLimiters.Count > 0;
    }

    /// <summary>
    /// Fires four lookups, from any hero and any level, through this level only, then this hero
    /// only, to this hero on this level. Each lookup may start or queue its own definition. The
    /// null arguments bind to the hero overload, because null cannot convert to the int direction
    /// parameter.
    /// </summary>
    public void TriggerHeroTutorials(TutorialTriggerType type)
    {
        TriggerTutorial(type, null, null);
        TriggerTutorial(type, null, Session.LevelDefinition.id);
        TriggerTutorial(type, User.Instance.CurrentHero, null);
        TriggerTutorial(type, User.Instance.CurrentHero, Session.LevelDefinition.id);
    }

    /// <summary>
    /// Write-only property. It acts only when the value changes: it marks the combo meter as shown
    /// and refreshes it.
    /// </summary>
    private static bool LabelingComboMeter
    {
        set
        {
            if (_labelingComboMeter != value)
            {
                _labelingComboMeter = value;
                ComboMeterHighlighted();
                GameController.gameController.RefreshComboMeter(true);
            }
        }
    }
    private static bool _labelingComboMeter;

    private static bool HighlightingComboMeter
    {
        set
        {
            if (_highlightingComboMeter != value)
            {
                _highlightingComboMeter = value;
                ComboMeterHighlighted();
                GameController.gameController.RefreshComboMeter(true);
            }
        }
    }
    private static bool _highlightingComboMeter;
    
    /// <summary>
    /// True while a step highlights or labels the combo meter.
    /// </summary>
    public static bool ForceShowComboMeter
    {
        get { return _highlightingComboMeter || _labelingComboMeter; }
    }

    private static bool _comboMeterHighlighted;
    /// <summary>
    /// One-way latch. After the first call, ShouldHideComboMeter is false, and nothing here resets
    /// it.
    /// </summary>
    private static void ComboMeterHighlighted()
    {
        if (!_comboMeterHighlighted)
        {
            _comboMeterHighlighted = true;
            GameController.gameController.RefreshComboMeter(true);
        }
    }
    
    /// <summary>
    /// True only when a chain is configured, no step has shown the meter, and that chain is not
    /// complete. For example, with the chain set and nothing done yet it is true; once the chain
    /// completes or a step shows the meter, it is false.
    /// </summary>
    public static bool ShouldHideComboMeter
    {
        get
        {
            return PlayerConstants.showComboMeterAfterTutorialChain != null && !_comboMeterHighlighted && !TutorialChainComplete(PlayerConstants.showComboMeterAfterTutorialChain);
        }
    }
    
    private static bool _playerHealthHighlighted;
    private static void PlayerHealthHighlighted()
    {
        if (!_playerHealthHighlighted)
        {
            _playerHealthHighlighted = true;
            GameController.gameController.RefreshPlayerHealth(true);
        }
    }
    /// <summary>
    /// Same three-part rule as ShouldHideComboMeter, latched by PlayerHealthHighlighted.
    /// </summary>
    public static bool ShouldHidePlayerHealth
    {
        get
        {
            return PlayerConstants.showPlayerHealthAfterTutorialChain != null && !_playerHealthHighlighted && !TutorialChainComplete(PlayerConstants.showPlayerHealthAfterTutorialChain);
        }
    }

    private static bool _rangeMeterHighlighted;
    private static void RangeMeterHighlighted()
    {
        if (!_rangeMeterHighlighted)
        {
            _rangeMeterHighlighted = true;
            GameController.gameController.RefreshRangeMeter(true);
        }
    }
    
    /// <summary>
    /// Same rule, latched by RangeMeterHighlighted from either a highlight or a label.
    /// </summary>
    public static bool ShouldHideRangeMeter
    {
        get
        {
            return PlayerConstants.showRangeMeterAfterTutorialChain != null && !_rangeMeterHighlighted && !TutorialChainComplete(PlayerConstants.showRangeMeterAfterTutorialChain);
        }
    }

    private static bool _goalMeterHighlighted;
    private static void GoalMeterHighlighted()
    {
        if (!_goalMeterHighlighted)
        {
            _goalMeterHighlighted = true;
            GameController.gameController.RefreshGoalMeter(true);
        }
    }
    
    /// <summary>
    /// Same rule, latched by GoalMeterHighlighted.
    /// </summary>
    public static bool ShouldHideGoalMeter
    {
        get
        {
            return PlayerConstants.showGoalMeterAfterTutorialChain != null && !_goalMeterHighlighted && !TutorialChainComplete(PlayerConstants.showGoalMeterAfterTutorialChain);
        }
    }

    private static bool _topRightHudHighlighted;
    private static void TopRightHudHighlighted()
    {
        if (!_topRightHudHighlighted)
        {
            _topRightHudHighlighted = true;
            GameController.gameController.RefreshTopRightHud(true);
        }
    }

    /// <summary>
    /// Same rule, latched by TopRightHudHighlighted, which runs even when the HUD object is not
    /// found.
    /// </summary>
    public static bool ShouldHideTopRightHud
    {
        get
        {
            return PlayerConstants.showTopRightHudAfterTutorialChain != null && !_topRightHudHighlighted && !TutorialChainComplete(PlayerConstants.showTopRightHudAfterTutorialChain);
        }
    }

    /// <summary>
    /// Has no "shown by a step" latch, so it depends only on the chain being configured and
    /// incomplete.
    /// </summary>
    public static bool ShouldHideTopLeftHud
    {
        get
        {
            return PlayerConstants.showTopLeftHudAfterTutorialChain != null && !TutorialChainComplete(PlayerConstants.showTopLeftHudAfterTutorialChain);
        }
    }
    
    /// <summary>
    /// Every write calls RefreshHudInput, even when the value is unchanged.
    /// </summary>
    private static bool _blockHudInput;
    public static bool BlockHudInput
    {
        get { return _blockHudInput; }
        set
        {
            _blockHudInput = value;
            GameController.gameController.RefreshHudInput();
        }
    }
}
