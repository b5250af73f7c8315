/// <summary>
/// Display texts of one ability type. The descriptions are format strings: {0} takes the
/// magnitude and {1} the duration in seconds.
/// </summary>
public class AbilityDescriptionDefinition
{
    public string displayName;

    public string description;

    public string shortDescription;

    public string FormatAbilityDescription(float magnitude, float duration)
    {
        return string.Format(description, magnitude, duration);
    }

    public string FormatAbilityShortDescription(float magnitude, float duration)
    {
        return string.Format(shortDescription, magnitude, duration);
    }
}
