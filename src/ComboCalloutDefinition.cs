using UnityEngine;

/// <summary>
/// The call-out shown when the combo reaches exactly the count it is keyed by in MetaData.
/// </summary>
public class ComboCalloutDefinition
{
    public string text;
    public Color color = Color.white;
}
