using UnityEngine;

/// <summary>
/// Helpers on GameObjects and their renderers.
/// </summary>
public static class GameObjectUtility
{
	public static void SetColor(SpriteRenderer[] spriteRenderers, Color color)
	{
		foreach (SpriteRenderer spriteRenderer in spriteRenderers)
		{
			spriteRenderer.color = color;
		}
	}

	/// <summary>
	/// Tints every sprite renderer on the object and its children.
	/// </summary>
	public static void ColorSpriteRenderers(this GameObject gameObject, Color color)
	{
		SetColor(gameObject.GetComponentsInChildren<SpriteRenderer>(), color);
	}

	/// <summary>
	/// Back to unit scale at its parent's origin, as a freshly built row expects before it is
	/// placed in a layout.
	/// </summary>
	public static void ResetScaleAndRectTransform(this GameObject gameObject)
	{
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = Vector3.zero;
	}
}
