/// <summary>
/// Names three kinds of animator parameter: bool, float and trigger.
/// </summary>
public enum AnimatorParameterType
{
	BoolType,
	FloatType,
	TriggerType
}
