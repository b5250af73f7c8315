using System.Collections.Generic;

/// <summary>
/// A named drop table; each detail rolls on its own.
/// </summary>
public class DropDefinition
{
    public string name;
    public List<DropDetail> drops;

    /// <summary>
    /// Item names with the counts that dropped; items that missed are left out.
    /// </summary>
    public Dictionary<string, int> Roll()
    {
        Dictionary<string, int> result = new Dictionary<string, int>();
        foreach (DropDetail dropDetail in drops)
        {
            int count = dropDetail.Roll();
            if (count > 0)
            {
                result[dropDetail.itemName] = result.ValueForKey(dropDetail.itemName, 0) + count;
            }
        }
        return result;
    }
}
