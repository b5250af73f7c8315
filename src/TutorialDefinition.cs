/// <summary>
/// One tutorial step: its trigger conditions, text, prefab, dialog position, allowed inputs, and
/// highlight, label and finger styles. NextStepTutorialDefinition looks up nextStepTutorialName in
/// MetaData's tutorial table and caches the result in the private field, which chains steps
/// together. TutorialTrigger builds a new object on every access from the trigger, keyword,
/// direction, level, hero and health-visible fields, so changing that object does not alter this
/// definition.
/// </summary>
public class TutorialDefinition
{
    private TutorialDefinition nextStepTutorialDefinition;
    public string name;
    public string chainName;
    public string parentChainName;

    public string trackStartId;
    public string trackCompleteId;

    public TutorialTriggerType trigger;
    public string keyword;
    public int direction;
    public string level;
    public string hero;
    public bool healthVisible;

    public string text;

    public string prefabName;

    public string nextStepTutorialName;

    public bool repeatable;

    public TutorialAllowedInputs inputsAllowed;

    public DialogPositionDefinition dialogPosition;

    public bool saveProgressImmediately;

    public TutorialHighlightType highlightType;
    public TutorialLabelType labelType;
    public string labelText;
    public TutorialFingerType fingerType;

    public TutorialDefinition NextStepTutorialDefinition
    {
        get
        {
            return MetaData.Instance.tutorialDefinitions.CachedValueForKey(ref nextStepTutorialDefinition, nextStepTutorialName);
        }
    }

    public TutorialTrigger TutorialTrigger
    {
        get
        {
            TutorialTrigger tutorialTrigger = new TutorialTrigger();
            tutorialTrigger.trigger = trigger;
            tutorialTrigger.keyword = keyword;
            tutorialTrigger.direction = direction;
            tutorialTrigger.level = level;
            tutorialTrigger.healthVisible = healthVisible;
            tutorialTrigger.hero = hero;
            return tutorialTrigger;
        }
    }
}
