/// <summary>
/// Three damage grades: normal, critical and super critical.
/// </summary>
public enum DamageType
{
	normal,
	critical,
	superCritical
}
