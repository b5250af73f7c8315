/// <summary>
/// Two join kinds, outterJoin and rightJoin, with default values 0 and 1.
/// </summary>
public enum JoinType
{
	outterJoin,	rightJoin
}
