using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Does the engine's part: sets the screen's size (WIDTH HEIGHT, 640 × 960 when none is given),
/// loads the Title scene, then runs the commands read from standard input until the input ends or
/// the game quits.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		Scenes.Register ();
		if (args.Length >= 2) {
			Host.SetScreen (int.Parse (args [0]), int.Parse (args [1]));
		}
		Host.LoadScene ("Title");
		string line;
		while (!Host.HasQuit && (line = Console.ReadLine ()) != null) {
			try {
				Run (line);
			} catch (Exception e) {
				Console.WriteLine ("bad line '" + line + "': " + e.Message);
			}
		}
	}

	/// <summary>
	/// One command: wait, click, hold, drag, send, pause, set or show. Names with spaces go in
	/// double quotes.
	/// </summary>
	public static void Run (string line)
	{
		string[] words = Regex.Matches (line, "\"[^\"]*\"|\\S+").Select (match => match.Value.Trim ('"')).ToArray ();
		if (words.Length == 0 || words [0].StartsWith ("#")) {
			return;
		}
		switch (words [0]) {
		case "wait":
			Host.Run (Number (words [1]));
			break;
		case "click":
			Find (words [1], words.Length > 2 ? int.Parse (words [2]) : 1).SendMessage ("OnClick");
			break;
		case "hold":
			KeyCode[] keys = words [1].Split (',').Select (key => Enum.Parse<KeyCode> (key, true)).ToArray ();
			Host.HeldKeys.UnionWith (keys);
			Host.Run (Number (words [2]));
			Host.HeldKeys.ExceptWith (keys);
			break;
		case "drag":
			Drag (new Vector2 (Number (words [1]), Number (words [2])), new Vector2 (Number (words [3]), Number (words [4])), Number (words [5]));
			break;
		case "send":
			Find (words [1], 1).SendMessage (words [2], words.Length > 3 ? words [3] : null);
			break;
		case "pause":
			Host.Broadcast ("OnApplicationPause", bool.Parse (words [1]));
			break;
		case "set":
			Component component = Find (words [1], 1).GetComponentsInChildren<Component> ().First (c => c.GetType ().Name == words [2]);
			FieldInfo field = component.GetType ().GetField (words [3]);
			field.SetValue (component, Convert.ChangeType (words [4], field.FieldType, CultureInfo.InvariantCulture));
			break;
		case "show":
			Show (words.Length > 1 ? words [1] : null);
			break;
		default:
			throw new ArgumentException ("unknown command " + words [0]);
		}
	}

	static float Number (string text)
	{
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The n-th active object of that name.
	/// </summary>
	public static GameObject Find (string name, int n)
	{
		GameObject[] found = Host.Objects ().Where (go => Named (go, name)).ToArray ();
		if (n < 1 || n > found.Length) {
			throw new ArgumentException ("no active object " + name + (n > 1 ? " number " + n : ""));
		}
		return found [n - 1];
	}

	/// <summary>
	/// A copy made by Instantiate answers to its prefab's name too.
	/// </summary>
	static bool Named (GameObject go, string name)
	{
		return go.name == name || go.name == name + "(Clone)";
	}

	/// <summary>
	/// A one-finger drag in screen pixels: it begins, moves a step a frame, ends and is lifted.
	/// </summary>
	static void Drag (Vector2 from, Vector2 to, float seconds)
	{
		int frames = Math.Max (1, (int)Math.Round (seconds / Time.deltaTime));
		Host.Touch = new Touch { position = from, phase = TouchPhase.Began };
		Host.Frame ();
		for (int i = 1; i <= frames; i++) {
			Host.Touch = new Touch { position = from + (to - from) * ((float)i / frames), phase = TouchPhase.Moved };
			Host.Frame ();
		}
		Host.Touch = new Touch { position = to, phase = TouchPhase.Ended };
		Host.Frame ();
		Host.Touch = null;
		Host.Frame ();
	}

	static void Show (string name)
	{
		Console.WriteLine ("scene " + Application.loadedLevelName + ", time " + Time.time.ToString ("F2", CultureInfo.InvariantCulture));
		foreach (GameObject go in Host.Objects ()) {
			if (name != null && !Named (go, name)) {
				continue;
			}
			string line = "  " + go.name + " " + go.transform.position;
			UILabel label = go.GetComponent<UILabel> ();
			if (label != null) {
				line += " text \"" + label.text + "\"";
			}
			UISprite uiSprite = go.GetComponent<UISprite> ();
			if (uiSprite != null) {
				line += " sprite " + uiSprite.spriteName;
			}
			SpriteRenderer spriteRenderer = go.GetComponent<SpriteRenderer> ();
			if (spriteRenderer != null && spriteRenderer.enabled && spriteRenderer.sprite != null) {
				line += " sprite " + spriteRenderer.sprite.name;
			}
			UIButton button = go.GetComponent<UIButton> ();
			if (button != null && !button.isEnabled) {
				line += " disabled";
			}
			Animator animator = go.GetComponent<Animator> ();
			if (animator != null && animator.lastTrigger != null) {
				line += " animation " + animator.lastTrigger;
			}
			AudioSource audio = go.GetComponent<AudioSource> ();
			if (audio != null && audio.isPlaying) {
				line += " playing " + audio.clip;
			}
			Console.WriteLine (line);
		}
	}
}
