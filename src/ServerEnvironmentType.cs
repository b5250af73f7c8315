/// <summary>
/// Server environment choices: Configured, Local, Develop, Working or Production.
/// </summary>
public enum ServerEnvironmentType
{
	Configured,
	Local,
	Develop,
	Working,
	Production
}
