/// <summary>
/// Parameterless reset callback, used as the value type of PrioritizedResettable's dictionary.
/// </summary>
public delegate void VoidReset ();
