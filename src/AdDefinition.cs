using System.Collections.Generic;

/// <summary>
/// A rewarded ad: watching it grants purchase, shown with iconName.
/// </summary>
public class AdDefinition
{
    public string id;
    public Dictionary<string, int> purchase;
    public string iconName;
}
