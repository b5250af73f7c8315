/*
 * Sets shader hue-shift and flash values, clamped to 0–1, on all child renderers cached in Awake.
 */
using UnityEngine;

public class HueShift : MonoBehaviour
{
	Renderer[] renderers;

	void Awake()
	{
		renderers = GetComponentsInChildren<Renderer>();
	}

	public void SetHueShift(float hueShift)
	{
		hueShift = Mathf.Clamp(hueShift, 0.0f, 1.0f);

		for (int i = 0; i < renderers.Length; i++)
		{
			// Accessing material gives each renderer its own material copy, so other objects
			// sharing the material stay unchanged.
			renderers[i].material.SetFloat("_HueShift", hueShift);
		}
	}

	public void SetFlashColor(Color color, float amount)
	{
		amount = Mathf.Clamp(amount, 0.0f, 1.0f);
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].material.SetColor("_FlashColor", color);
			renderers[i].material.SetFloat("_FlashAmount", amount);
		}
	}
}
