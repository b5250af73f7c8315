/// <summary>
/// The battle's settings over GameSetting. TimeScale starts at 1 and every other setting at 0
/// (no combo bonus, a combo kept at none of its count), until sources such as the segment, the
/// user's speed, the pause and abilities set theirs. TimeScaleChange fires when a change of
/// sources moves TimeScale.
/// </summary>
public class GameSettingsValueArray : ValueArray<GameSetting>
{
    public event VoidDelegate TimeScaleChange = delegate { };

    protected override float BaseValue (int index)
    {
        return index == (int)GameSetting.TimeScale ? 1 : 0;
    }

    protected override void ValueChanged (int index)
    {
        if (index == (int)GameSetting.TimeScale)
            TimeScaleChange ();
    }

    public float TimeScale {
        get {return this [GameSetting.TimeScale];}
    }
}
