/// <summary>
/// Signature for a parameterless callback that returns a boolean result.
/// </summary>
public delegate bool BoolDelegate ();
