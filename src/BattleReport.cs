/// <summary>
/// What one battle has counted so far: the enemies killed, the experience gained and the time it
/// started.
/// </summary>
public class BattleReport
{
	public int enemiesKilled;

	public int experience;

	public float startTime;
}
