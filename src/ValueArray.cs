using System;
using System.Collections.Generic;

/// <summary>
/// Stats indexed by the enum E (PlayerStat, GameSetting, EnemyStat). Each value is
/// (BaseValue + the sum of the adders) * BaseMultiplier * the product of the multipliers.
/// Adders and multipliers are kept per source object: setting one again replaces that source's
/// earlier value for the stat, and UnsetSource removes all of a source's values at once.
/// Example: base 10, adders 2 (combo) and 3 (armor), multiplier 1.5 (ability) give 22.5.
/// ValueChanged runs for each stat whose value a change of adders or multipliers moved; changes
/// of the base values themselves raise nothing.
/// </summary>
public class ValueArray<E> where E : struct, Enum
{
    private Dictionary<object, float>[] adders;
    private Dictionary<object, float>[] multipliers;

    public ValueArray ()
    {
        int count = Enum.GetValues (typeof(E)).Length;
        adders = new Dictionary<object, float>[count];
        multipliers = new Dictionary<object, float>[count];

        for (int i = 0; i < count; i++) {
            adders [i] = new Dictionary<object, float> ();
            multipliers [i] = new Dictionary<object, float> ();
        }
    }

    public float this [int index] {
        get {
            float value = BaseValue (index);

            foreach (float adder in adders[index].Values)
                value += adder;

            value *= BaseMultiplier (index);

            foreach (float multiplier in multipliers[index].Values)
                value *= multiplier;

            return value;
        }
    }

    public float this [E stat] {
        get {return this [Convert.ToInt32 (stat)];}
    }

    protected virtual float BaseValue (int index)
    {
        return 0;
    }

    protected virtual float BaseMultiplier (int index)
    {
        return 1;
    }

    protected virtual void ValueChanged (int index)
    {
    }

    public void SetAdder (E stat, float adder, object source)
    {
        int index = Convert.ToInt32 (stat);
        float previous = this [index];
        adders [index] [source] = adder;
        CheckChanged (index, previous);
    }

    public void SetMultiplier (E stat, float multiplier, object source)
    {
        int index = Convert.ToInt32 (stat);
        float previous = this [index];
        multipliers [index] [source] = multiplier;
        CheckChanged (index, previous);
    }

    public void UnsetSource (object source)
    {
        for (int i = 0; i < adders.Length; i++) {
            if (!adders [i].ContainsKey (source) && !multipliers [i].ContainsKey (source))
                continue;

            float previous = this [i];
            adders [i].Remove (source);
            multipliers [i].Remove (source);
            CheckChanged (i, previous);
        }
    }

    public void Clear ()
    {
        for (int i = 0; i < adders.Length; i++) {
            float previous = this [i];
            adders [i].Clear ();
            multipliers [i].Clear ();
            CheckChanged (i, previous);
        }
    }

    private void CheckChanged (int index, float previous)
    {
        if (this [index] != previous)
            ValueChanged (index);
    }
}
