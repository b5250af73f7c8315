using System;
using UnityEngine;

/// <summary>
/// An item the player can hold: currency, energy, hero components, collectibles. Counts live in
/// the user's items by name, except energy, which refills over time and is kept as the time it
/// will be full again.
/// </summary>
public class ItemDefinition
{
    public string name;
    public string displayName;
    public string iconName;
    public string description;

    /// <summary>
    /// A part spent on armor, module or evolution, shown as the piece of that upgrade.
    /// </summary>
    public bool heroComponent;

    private CollectibleDefinition _collectibleDefinition;

    /// <summary>
    /// Null unless the item is one of a collectible set.
    /// </summary>
    public CollectibleDefinition CollectibleDefinition
    {
        get
        {
            return MetaData.Instance.collectibleDefinitions.CachedValueForKey(ref _collectibleDefinition, name);
        }
    }

    /// <summary>
    /// The energy item's count runs from 0 to EnergyConstants.maxEnergy, one more every recharge
    /// period.
    /// </summary>
    private bool Energy
    {
        get
        {
            return name == CurrencyConstants.Instance.energyItemName;
        }
    }

    public int Count
    {
        get
        {
            if (!Energy)
            {
                return User.Instance.Items.ValueForKey(name, 0);
            }
            // Each started recharge period still to run is one energy missing: with 100 s periods
            // and 150 s until full, two are missing.
            double periodsToFull = (User.Instance.EnergyFullTime - Utility.ClientServerSkewedSecondsSince1970()) / EnergyConstants.Instance.energyRechargeDuration;
            return EnergyConstants.Instance.maxEnergy - Mathf.CeilToInt(Mathf.Max(0f, (float)periodsToFull));
        }
    }

    /// <summary>
    /// Adds count, negative to spend. Energy moves its full time by one period per unit and never
    /// rises above the maximum.
    /// </summary>
    public void UpdateCount(int count)
    {
        if (!Energy)
        {
            User.Instance.Items[name] = Count + count;
            return;
        }
        double now = Utility.ClientServerSkewedSecondsSince1970();
        User.Instance.EnergyFullTime = Math.Max(Math.Max(User.Instance.EnergyFullTime, now) - count * EnergyConstants.Instance.energyRechargeDuration, now);
    }
}
