using UnityEngine;

/// <summary>
/// Registers every scene and prefab the game loads by name, as the build holds them.
/// </summary>
public static class Scenes
{
	public static void RegisterAll()
	{
		Engine.RegisterScene("Preload", () => new GameObject("Preload").AddComponent<Preload>());
		MapScenes.Register();
		MapDialogs.Register();
		BattleScenes.Register();
	}
}
