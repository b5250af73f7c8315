/*
 * Prefab name and x, y position of one world-map background, which WorldMapController places at z
 * 0.
 */
using UnityEngine;

public class WorldBackgroundDefinition
{
	public float xPosition;
	public float yPosition;
	public string prefabName;
}
