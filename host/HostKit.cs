using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds objects in code the way a scene or prefab file holds them. UI objects carry a
/// RectTransform and sit at screen pixels from the bottom left (a child at its parent's position
/// plus x, y); world objects sit in world units.
/// </summary>
public static class HostKit
{
	/// <summary>
	/// A UI object under parent (none: a root) at x, y from the parent, of a width and height.
	/// </summary>
	public static GameObject AddUi(string name, Transform parent, float x = 0f, float y = 0f, float width = 100f, float height = 100f)
	{
		GameObject gameObject = new GameObject(name, typeof(RectTransform));
		RectTransform rectTransform = (RectTransform)gameObject.transform;
		rectTransform.SetParent(parent, false);
		rectTransform.localPosition = new Vector3(x, y, 0f);
		rectTransform.sizeDelta = new Vector2(width, height);
		return gameObject;
	}

	public static T AddUi<T>(string name, Transform parent, float x = 0f, float y = 0f, float width = 100f, float height = 100f) where T : Component
	{
		return AddUi(name, parent, x, y, width, height).AddComponent<T>();
	}

	/// <summary>
	/// A root object covering the screen, as a canvas or a dialog prefab's root.
	/// </summary>
	public static GameObject AddScreen(string name)
	{
		return AddUi(name, null, Screen.width / 2f, Screen.height / 2f, Screen.width, Screen.height);
	}

	/// <summary>
	/// A UI text with its TextLocalizer.
	/// </summary>
	public static TextLocalizer AddLabel(string name, Transform parent, float x = 0f, float y = 0f, string text = "")
	{
		GameObject gameObject = AddUi(name, parent, x, y, 300f, 60f);
		gameObject.AddComponent<Text>().text = text;
		return gameObject.AddComponent<TextLocalizer>();
	}

	public static Image AddImage(string name, Transform parent, string sprite = null, float x = 0f, float y = 0f, float width = 100f, float height = 100f)
	{
		Image image = AddUi<Image>(name, parent, x, y, width, height);
		if (sprite != null)
		{
			image.sprite = Resources.Load<Sprite>(sprite);
		}
		return image;
	}

	/// <summary>
	/// A button with its Image; onClick is wired as an inspector wires it (it survives
	/// RemoveAllListeners and follows the object when cloned).
	/// </summary>
	public static Button AddButton(string name, Transform parent, UnityAction onClick = null, float x = 0f, float y = 0f, float width = 200f, float height = 80f)
	{
		GameObject gameObject = AddUi(name, parent, x, y, width, height);
		gameObject.AddComponent<Image>();
		Button button = gameObject.AddComponent<Button>();
		if (onClick != null)
		{
			button.onClick.AddPersistentListener(onClick);
		}
		return button;
	}

	/// <summary>
	/// A leaderboard standing: title, rank and badge.
	/// </summary>
	public static LeaderboardStandingUIController AddLeaderboard(string name, Transform parent, float x = 0f, float y = 0f)
	{
		LeaderboardStandingUIController leaderboard = AddUi<LeaderboardStandingUIController>(name, parent, x, y, 300f, 120f);
		Wire(leaderboard);
		return leaderboard;
	}

	/// <summary>
	/// Gives each named public field of owner (every one still unset when none is named) a part
	/// under parent (default: owner's object): a UI object named after the field with a capital
	/// first letter carrying what the field holds (a Button with its Image, a TextLocalizer with
	/// its Text, any other component, the game's own wired in turn), and for an array two parts,
	/// Name1 and Name2. Fields of other types, and dialogs, are left to the caller.
	/// </summary>
	public static void Wire(Component owner, Transform parent = null, params string[] fields)
	{
		foreach (FieldInfo field in owner.GetType().GetFields())
		{
			if (fields.Length > 0 ? Array.IndexOf(fields, field.Name) < 0 : field.GetValue(owner) != null)
			{
				continue;
			}
			string name = char.ToUpperInvariant(field.Name[0]) + field.Name.Substring(1);
			Transform at = parent ?? owner.transform;
			if (!field.FieldType.IsArray)
			{
				object part = Part(field.FieldType, name, at);
				if (part != null)
				{
					field.SetValue(owner, part);
				}
				continue;
			}
			Type type = field.FieldType.GetElementType();
			object first = Part(type, name + "1", at);
			if (first != null)
			{
				Array parts = Array.CreateInstance(type, 2);
				parts.SetValue(first, 0);
				parts.SetValue(Part(type, name + "2", at), 1);
				field.SetValue(owner, parts);
			}
		}
	}

	private static object Part(Type type, string name, Transform parent)
	{
		if (type == typeof(Button))
		{
			return AddButton(name, parent);
		}
		if (type == typeof(TextLocalizer))
		{
			return AddLabel(name, parent);
		}
		if (type == typeof(GameObject) || type == typeof(Transform) || type == typeof(RectTransform))
		{
			GameObject gameObject = AddUi(name, parent);
			return type == typeof(GameObject) ? (object)gameObject : gameObject.transform;
		}
		if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || typeof(DialogController).IsAssignableFrom(type))
		{
			return null;
		}
		Component part = AddUi(name, parent).AddComponent(type);
		if (type.Assembly == typeof(TextLocalizer).Assembly)
		{
			Wire(part);
		}
		return part;
	}

	public static GameObject AddWorld(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.SetParent(parent, false);
		gameObject.transform.localPosition = new Vector3(x, y, z);
		return gameObject;
	}

	public static SpriteRenderer AddSprite(string name, Transform parent, string sprite = null, float x = 0f, float y = 0f)
	{
		SpriteRenderer spriteRenderer = AddWorld(name, parent, x, y).AddComponent<SpriteRenderer>();
		if (sprite != null)
		{
			spriteRenderer.sprite = Resources.Load<Sprite>(sprite);
		}
		return spriteRenderer;
	}

	/// <summary>
	/// A text in the world (TextMeshPro); add a TextLocalizer to it where the script wants one.
	/// </summary>
	public static TextMeshPro AddWorldText(string name, Transform parent, float x = 0f, float y = 0f)
	{
		return AddWorld(name, parent, x, y).AddComponent<TextMeshPro>();
	}

	/// <summary>
	/// A 3D hit box of that width and height around the object.
	/// </summary>
	public static Collider AddBox(GameObject gameObject, float width, float height)
	{
		Collider collider = gameObject.AddComponent<Collider>();
		collider.size = new Vector3(width, height, 1f);
		return collider;
	}

	/// <summary>
	/// What every scene holds: the "Main Camera" (tagged MainCamera, orthographic of that size) and
	/// the Sounds object with each clip set to the placeholder clip named after its field.
	/// </summary>
	public static Camera AddSceneBasics(float orthographicSize)
	{
		GameObject cameraObject = new GameObject("Main Camera");
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(0f, 0f, -10f);
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographicSize = orthographicSize;
		Sounds sounds = new GameObject("Sounds").AddComponent<Sounds>();
		foreach (FieldInfo field in typeof(Sounds).GetFields())
		{
			if (field.FieldType == typeof(AudioClip))
			{
				field.SetValue(sounds, Resources.Load<AudioClip>(field.Name));
			}
			else if (field.FieldType == typeof(List<AudioClip>))
			{
				field.SetValue(sounds, new List<AudioClip> { Resources.Load<AudioClip>(field.Name + "1"), Resources.Load<AudioClip>(field.Name + "2") });
			}
		}
		return camera;
	}
}
