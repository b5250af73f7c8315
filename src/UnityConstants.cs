/// <summary>
/// Engine settings the game restores, such as the physics step at normal time scale.
/// </summary>
public static class UnityConstants
{
    public static float fixedDeltaTime = 1f / 60f;
}
