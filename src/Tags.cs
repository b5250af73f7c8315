/// <summary>
/// The scene tags the game sets on its objects and looks them up by.
/// </summary>
public static class Tags
{
	public static string[] AllTags()
	{
		return new string[] { "Enemy", "Projectile", "Map" };
	}
}
