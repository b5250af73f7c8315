using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's commands, one line each, with what happened written to output (the game's log lines
/// go there too, as they happen). An object is named as `show` lists it; "Name#2" is the second
/// active object of that name in that order, which puts the dialogs showing first (the one shown
/// last on top), then the other root objects in the order they were made. A name with spaces goes
/// in double quotes.
/// </summary>
public class HostCommands
{
	private const float StepSeconds = 0.1f;

	private readonly TextWriter output;

	public bool Quit { get; private set; }

	public HostCommands(TextWriter output)
	{
		this.output = output;
	}

	/// <summary>
	/// Prints the game's log, registers the scenes and prefabs, loads Preload and runs frames until
	/// the world map is up.
	/// </summary>
	public void Boot()
	{
		Debug.Logged = Log;
		Scenes.RegisterAll();
		SceneManager.LoadScene("Preload");
		for (int i = 0; i < 600 && UnityEngine.Object.FindObjectOfType<WorldMapController>() == null; i++)
		{
			Engine.Frame();
		}
		Engine.Advance(0.5f);
		output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
	}

	/// <summary>
	/// Runs one command, then reports a scene change and the dialogs closed and opened.
	/// </summary>
	public void Run(string line)
	{
		List<string> words = new List<string>();
		string[] parts = line.Split('"');
		for (int i = 0; i < parts.Length; i++)
		{
			words.AddRange(i % 2 == 1 ? new string[] { parts[i] } : parts[i].Split(' ', StringSplitOptions.RemoveEmptyEntries));
		}
		if (words.Count == 0)
		{
			return;
		}
		string scene = SceneManager.GetActiveScene().name;
		List<DialogController> dialogs = ShowingDialogs();
		try
		{
			Execute(words);
		}
		catch (Exception e)
		{
			output.WriteLine("failed: " + e.Message);
		}
		if (SceneManager.GetActiveScene().name != scene)
		{
			output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		}
		List<DialogController> now = ShowingDialogs();
		foreach (DialogController dialog in dialogs)
		{
			if (!now.Contains(dialog))
			{
				output.WriteLine("closed " + dialog.GetType().Name);
			}
		}
		foreach (DialogController dialog in now)
		{
			if (!dialogs.Contains(dialog))
			{
				List<string> texts = new List<string>();
				Texts(dialog.transform, texts);
				output.WriteLine("opened " + dialog.GetType().Name + Details(dialog.gameObject) + (texts.Count > 0 ? ": " + string.Join(" | ", texts) : ""));
			}
		}
	}

	private void Execute(List<string> words)
	{
		string command = words[0];
		int count = words.Count;
		if (command == "quit" && count == 1)
		{
			Quit = true;
		}
		else if (command == "wait" && count == 2)
		{
			Engine.Advance(float.Parse(words[1], CultureInfo.InvariantCulture));
		}
		else if (command == "tap" && count == 2 && (words[1] == "left" || words[1] == "right"))
		{
			Touch(new Vector3(Screen.width * (words[1] == "left" ? 0.25f : 0.75f), Screen.height / 2f, 0f));
		}
		else if (command == "drag" && count == 3)
		{
			Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
			Vector3 move = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f);
			Engine.SetMouse(start, true);
			for (int i = 1; i <= 5; i++)
			{
				Engine.Frame();
				Engine.SetMouse(start + move * (i / 5f), true);
			}
			Engine.Frame();
			Engine.SetMouse(start + move, false);
			Engine.Advance(StepSeconds);
			Vector3 camera = Camera.main.transform.position;
			output.WriteLine(string.Format(CultureInfo.InvariantCulture, "dragged from ({0:0}, {1:0}) to ({2:0}, {3:0}); camera at ({4:0.##}, {5:0.##})", start.x, start.y, start.x + move.x, start.y + move.y, camera.x, camera.y));
		}
		else if (command == "show" && count == 1)
		{
			foreach (Transform root in Roots())
			{
				Show(root, 0, true);
			}
		}
		else if (((command == "show" || command == "press" || command == "click") && count == 2) || (command == "attach" && count == 3) || (command == "send" && count >= 3))
		{
			GameObject target = Find(words[1]);
			if (target == null)
			{
				output.WriteLine("nothing active named " + words[1]);
			}
			else if (command == "show")
			{
				Show(target.transform, 0, false);
			}
			else if (command == "press")
			{
				Press(target);
			}
			else if (command == "click")
			{
				Vector3 point = target.transform is RectTransform ? target.transform.position : Camera.main.WorldToScreenPoint(target.transform.position);
				bool onScreen = point.x >= 0f && point.x <= Screen.width && point.y >= 0f && point.y <= Screen.height;
				output.WriteLine(string.Format(CultureInfo.InvariantCulture, onScreen ? "touch at ({0:0}, {1:0})" : "({0:0}, {1:0}) is off screen: no touch", point.x, point.y));
				if (onScreen)
				{
					Touch(point);
				}
			}
			else if (command == "attach")
			{
				Type type = typeof(Preload).Assembly.GetType(words[2]) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + words[2]);
				bool component = type != null && typeof(Component).IsAssignableFrom(type);
				if (component)
				{
					target.AddComponent(type);
				}
				output.WriteLine(component ? "attached " + words[2] + " to " + target.name : "no component named " + words[2]);
			}
			else
			{
				target.SendMessage(words[2], count > 3 ? Value(string.Join(" ", words.GetRange(3, count - 3))) : null);
				output.WriteLine("sent " + words[2] + " to " + target.name);
			}
		}
		else if (command == "level" && count == 2)
		{
			// As a level node's click would, for any level; the endless level has no node.
			LevelDefinition levelDefinition = MetaData.Instance.levelDefinitions.ValueForKey(words[1]);
			if (levelDefinition == null)
			{
				output.WriteLine("no level named " + words[1]);
			}
			else if (ShowingDialogs().Exists(dialog => dialog is LevelInfoDialogController))
			{
				output.WriteLine("a level info dialog is already open");
			}
			else
			{
				Session.RegionDefinition = levelDefinition.RegionDefinition;
				RegionalMapController.SelectDefaultDifficulty();
				User.Settings.SetLastSelectedLevelDefinition(Session.GameDifficultyDefinition, levelDefinition);
				DialogController.Get<LevelInfoDialogController>().ShowWithLevelDefinition(levelDefinition);
				Engine.Advance(StepSeconds);
			}
		}
		else
		{
			output.WriteLine("unknown command: " + string.Join(" ", words));
		}
	}

	/// <summary>
	/// The first active button on the object or under it, pressed, then a few frames.
	/// </summary>
	private void Press(GameObject target)
	{
		Button button = target.GetComponentInChildren<Button>();
		if (button == null || !button.IsInteractable())
		{
			output.WriteLine(button == null ? "no active button in " + target.name : button.name + " is not interactable");
			return;
		}
		output.WriteLine("pressed " + (button.gameObject == target ? target.name : target.name + "/" + button.name));
		button.Press();
		Engine.Advance(StepSeconds);
	}

	/// <summary>
	/// Down, held a few frames, up, then a few frames more.
	/// </summary>
	private static void Touch(Vector3 point)
	{
		Engine.SetMouse(point, true);
		Engine.Advance(StepSeconds / 2f);
		Engine.SetMouse(point, false);
		Engine.Advance(StepSeconds);
	}

	/// <summary>
	/// An int, else a float, else the text.
	/// </summary>
	private static object Value(string text)
	{
		int number;
		float real;
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
		{
			return number;
		}
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out real) ? real : (object)text;
	}

	/// <summary>
	/// The active object for "Name" or "Name#n", or null.
	/// </summary>
	private static GameObject Find(string spec)
	{
		int hash = spec.LastIndexOf('#');
		int index;
		if (hash < 1 || !int.TryParse(spec.Substring(hash + 1), out index))
		{
			hash = spec.Length;
			index = 1;
		}
		foreach (Transform root in Roots())
		{
			GameObject found = Find(root, spec.Substring(0, hash), ref index);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	private static GameObject Find(Transform transform, string name, ref int index)
	{
		if (transform.name == name && --index == 0)
		{
			return transform.gameObject;
		}
		foreach (Transform child in transform)
		{
			GameObject found = child.gameObject.activeSelf ? Find(child, name, ref index) : null;
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// The active root objects: dialogs showing, last made first, then the rest as made.
	/// </summary>
	private static List<Transform> Roots()
	{
		List<Transform> roots = new List<Transform>();
		List<Transform> others = new List<Transform>();
		foreach (Transform transform in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			DialogController dialog = transform.GetComponent<DialogController>();
			if (transform.parent == null && dialog != null && dialog.Showing)
			{
				roots.Insert(0, transform);
			}
			else if (transform.parent == null)
			{
				others.Add(transform);
			}
		}
		roots.AddRange(others);
		return roots;
	}

	private static List<DialogController> ShowingDialogs()
	{
		List<DialogController> dialogs = new List<DialogController>();
		foreach (DialogController dialog in UnityEngine.Object.FindObjectsOfType<DialogController>())
		{
			if (dialog.Showing)
			{
				dialogs.Add(dialog);
			}
		}
		return dialogs;
	}

	/// <summary>
	/// The texts shown under transform, each cut at 40 letters.
	/// </summary>
	private static void Texts(Transform transform, List<string> texts)
	{
		string text = Text(transform.gameObject);
		if (text != null)
		{
			texts.Add(text.Length > 40 ? text.Substring(0, 40) + "..." : text);
		}
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf)
			{
				Texts(child, texts);
			}
		}
	}

	private static string Text(GameObject gameObject)
	{
		Text text = gameObject.GetComponent<Text>();
		TMP_Text textMesh = gameObject.GetComponent<TMP_Text>();
		string value = text != null ? text.text : textMesh != null ? textMesh.text : null;
		return string.IsNullOrEmpty(value) ? null : value.Replace("\n", "\\n");
	}

	/// <summary>
	/// One line per object, children indented; siblings that print alike and have no children
	/// are counted on one line. Inactive children are named on one line, or left out for the
	/// whole scene.
	/// </summary>
	private void Show(Transform transform, int depth, bool skipInactive)
	{
		string indent = new string(' ', depth * 2 + 2);
		output.WriteLine(indent.Substring(2) + Line(transform.gameObject));
		List<string> inactive = new List<string>();
		string previous = null;
		int repeats = 0;
		foreach (Transform child in transform)
		{
			string line = child.gameObject.activeSelf ? Line(child.gameObject) : null;
			if (line == null)
			{
				inactive.Add(child.name);
			}
			else if (line == previous && child.childCount == 0)
			{
				repeats++;
			}
			else
			{
				WriteRepeats(indent, repeats);
				repeats = 0;
				previous = child.childCount == 0 ? line : null;
				Show(child, depth + 1, skipInactive);
			}
		}
		WriteRepeats(indent, repeats);
		if (!skipInactive && inactive.Count > 0)
		{
			output.WriteLine(indent + "inactive: " + string.Join(", ", inactive));
		}
	}

	private void WriteRepeats(string indent, int repeats)
	{
		if (repeats > 0)
		{
			output.WriteLine(indent + "(" + repeats + " more alike)");
		}
	}

	/// <summary>
	/// Name, the game's components, text, colour, sprite, whether a button takes presses, the hue
	/// and saturation a material was given, where a hit box is, and what a tutorial dialog frames.
	/// </summary>
	private static string Line(GameObject gameObject)
	{
		List<string> parts = new List<string> { gameObject.name };
		foreach (MonoBehaviour behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
		{
			if (behaviour.gameObject == gameObject && behaviour.GetType().Assembly == typeof(Preload).Assembly && !(behaviour is TextLocalizer))
			{
				parts.Add("<" + behaviour.GetType().Name + ">");
			}
		}
		string text = Text(gameObject);
		if (text != null)
		{
			parts.Add("\"" + text + "\"");
		}
		Button button = gameObject.GetComponent<Button>();
		if (button != null)
		{
			parts.Add(button.IsInteractable() ? "[button]" : "[button, not interactable]");
		}
		Graphic graphic = gameObject.GetComponent<Graphic>();
		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		Color color = graphic != null ? graphic.color : spriteRenderer != null ? spriteRenderer.color : Color.white;
		if (color != Color.white)
		{
			parts.Add(string.Format(CultureInfo.InvariantCulture, "color=({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", color.r, color.g, color.b, color.a));
		}
		Image image = gameObject.GetComponent<Image>();
		Sprite sprite = image != null ? image.sprite : spriteRenderer != null ? spriteRenderer.sprite : null;
		if (sprite != null)
		{
			parts.Add("sprite=" + sprite.name);
		}
		Renderer renderer = gameObject.GetComponent<Renderer>();
		foreach (string property in new string[] { "_Saturation", "_HueShift" })
		{
			float value = renderer != null && renderer.sharedMaterial != null ? renderer.sharedMaterial.GetFloat(property) : 0f;
			if (value != 0f)
			{
				parts.Add(string.Format(CultureInfo.InvariantCulture, "{0}={1:0.##}", property.Substring(1), value));
			}
		}
		if (gameObject.GetComponent<Collider>() != null || gameObject.GetComponent<Collider2D>() != null)
		{
			parts.Add(string.Format(CultureInfo.InvariantCulture, "at ({0:0.##}, {1:0.##})", gameObject.transform.position.x, gameObject.transform.position.y));
		}
		return string.Join(" ", parts) + Details(gameObject);
	}

	/// <summary>
	/// What a highlight or label dialog frames, in screen pixels.
	/// </summary>
	private static string Details(GameObject gameObject)
	{
		HighlightDialogController highlight = gameObject.GetComponent<HighlightDialogController>();
		LabelArrowDialogController label = gameObject.GetComponent<LabelArrowDialogController>();
		if (highlight != null)
		{
			Rect rect = highlight.ScreenRect;
			return string.Format(CultureInfo.InvariantCulture, " {0} at ({1:0}, {2:0}) size ({3:0}, {4:0})", highlight.UseCircle ? "circle" : "rectangle", rect.x, rect.y, rect.width, rect.height);
		}
		return label == null ? "" : string.Format(CultureInfo.InvariantCulture, " pointing at ({0:0}, {1:0})", label.ScreenPosition.x, label.ScreenPosition.y);
	}

	/// <summary>
	/// A log line as it happens; a long message (an exception's trace) is cut after four lines.
	/// </summary>
	private void Log(LogType type, string message)
	{
		string[] lines = message.Split('\n');
		string shown = lines.Length > 4 ? string.Join("\n", lines, 0, 4) + "\n  ..." : message;
		output.WriteLine(type == LogType.Log ? shown : type + ": " + shown);
	}
}
