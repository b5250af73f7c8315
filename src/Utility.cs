using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared helpers: time, curves, sprites, floating texts, prices and the player's item counts.
/// </summary>
public static class Utility
{
	private const float floatingTextDuration = 1f;

	private const float floatingTextRise = 1f;

	/// <summary>
	/// Seconds the server's clock runs ahead of this device's; added to the device's time so
	/// timers agree with the server.
	/// </summary>
	public static double clientServerSkew;

	public static double ClientServerSkewedSecondsSince1970()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0 + clientServerSkew;
	}

	/// <summary>
	/// The point at t (0 to 1) on the cubic Bezier curve from p1 to p2 with control points c1
	/// and c2.
	/// </summary>
	public static Vector3 Bezier(Vector3 p1, Vector3 c1, Vector3 c2, Vector3 p2, float t)
	{
		float u = 1f - t;
		return p1 * (u * u * u) + c1 * (3f * u * u * t) + c2 * (3f * u * t * t) + p2 * (t * t * t);
	}

	/// <summary>
	/// Null for a null name.
	/// </summary>
	public static Sprite LoadSprite(string spriteName)
	{
		if (spriteName == null)
		{
			return null;
		}
		return Resources.Load<Sprite>(spriteName);
	}

	public static void SetActive(IEnumerable<GameObject> gameObjects, bool active)
	{
		foreach (GameObject gameObject in gameObjects)
		{
			gameObject.SetActive(active);
		}
	}

	/// <summary>
	/// Shows text from the prefab prefabName at position; it rises for floatingTextDuration seconds
	/// and then goes back to the pool.
	/// </summary>
	public static void CreateFloatingText(Vector3 position, string text, string prefabName)
	{
		GameObject floatingText = MonoBehaviorSingleton<GameObjectPool>.Instance.Retrieve(prefabName, position);
		TextLocalizer textLocalizer = floatingText.GetComponentInChildren<TextLocalizer>();
		if (textLocalizer == null)
		{
			textLocalizer = floatingText.AddComponent<TextLocalizer>();
		}
		textLocalizer.text = text;
		MonoBehaviorSingleton<GameObjectPool>.Instance.StartCoroutine(FloatAndStore(floatingText));
	}

	private static IEnumerator FloatAndStore(GameObject floatingText)
	{
		float endTime = Time.time + floatingTextDuration;
		while (Time.time < endTime && floatingText != null)
		{
			floatingText.transform.Translate(Vector3.up * (floatingTextRise * Time.deltaTime / floatingTextDuration));
			yield return null;
		}
		MonoBehaviorSingleton<GameObjectPool>.Instance.Store(floatingText);
	}

	/// <summary>
	/// Fills one text and icon slot per cost item of the price, in the price's order, and hides
	/// the slots left over (all of them for a null price).
	/// </summary>
	public static void SetUpCosts(ItemPriceDefinition itemPriceDefinition, TextLocalizer[] costTexts, Image[] costIcons)
	{
		int slot = 0;
		if (itemPriceDefinition != null && itemPriceDefinition.cost != null)
		{
			foreach (KeyValuePair<string, int> cost in itemPriceDefinition.cost)
			{
				if (slot >= costTexts.Length)
				{
					break;
				}
				ItemDefinition itemDefinition = MetaData.Instance.ItemDefinitionForName(cost.Key);
				costTexts[slot].gameObject.SetActive(true);
				costTexts[slot].text = cost.Value.ToString();
				if (slot < costIcons.Length)
				{
					costIcons[slot].gameObject.SetActive(true);
					costIcons[slot].sprite = itemDefinition == null ? null : LoadSprite(itemDefinition.iconName);
				}
				slot++;
			}
		}
		for (int i = slot; i < costTexts.Length; i++)
		{
			costTexts[i].gameObject.SetActive(false);
		}
		for (int i = slot; i < costIcons.Length; i++)
		{
			costIcons[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Adds each count to the player's item of that name (subtracts when add is false); names
	/// with no item definition are skipped by User.UpdateItemCount.
	/// </summary>
	public static void UpdateItemCounts(Dictionary<string, int> itemCounts, bool add, string category)
	{
		if (itemCounts == null)
		{
			return;
		}
		foreach (KeyValuePair<string, int> itemCount in itemCounts)
		{
			User.Instance.UpdateItemCount(MetaData.Instance.ItemDefinitionForName(itemCount.Key), add ? itemCount.Value : -itemCount.Value, category);
		}
	}

	/// <summary>
	/// Shows the items just obtained in the items-obtained dialog, headed by message (null for
	/// the dialog's own heading) and iconName; successDelegate runs once it is dismissed.
	/// </summary>
	public static void ShowDialogForPurchase(Dictionary<string, int> purchase, string message, VoidDelegate successDelegate, string iconName)
	{
		ItemsObtainedDialogController itemsObtainedDialogController = DialogController.Get<ItemsObtainedDialogController>();
		itemsObtainedDialogController.dismissedAction = successDelegate;
		itemsObtainedDialogController.ShowWithItems(purchase, message, iconName);
	}
}
