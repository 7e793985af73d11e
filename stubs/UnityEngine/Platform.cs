// Plain stand-in of the Unity engine's platform services (not the engine): application, time,
// screen, saved preferences, resources, logging and layers; AndroidJavaClass and AndroidJavaObject
// stand in for the Android bridge and so for the GameFeat ad SDK: each call prints one line and
// nothing calls back by itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		English,
		Japanese,
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// True: the example plays the editor's part, so editor-only layout code runs.
		/// </summary>
		public static bool isEditor {
			get { return true; }
		}

		public static SystemLanguage systemLanguage {
			get { return Host.Language; }
		}

		public static void LoadLevel (string name)
		{
			Host.pendingLevel = name;
		}

		public static void Quit ()
		{
			Host.HasQuit = true;
		}
	}

	public static class SystemInfo
	{
		public static string operatingSystem {
			get { return RuntimeInformation.OSDescription; }
		}
	}

	public static class Screen
	{
		public static int width {
			get { return Host.screenWidth; }
		}

		public static int height {
			get { return Host.screenHeight; }
		}
	}

	/// <summary>
	/// Every frame is one physics step of 0.02 s.
	/// </summary>
	public static class Time
	{
		public const float deltaTime = 0.02f;
		public const float fixedDeltaTime = 0.02f;

		public static int frameCount { get; internal set; }

		public static float time {
			get { return frameCount * deltaTime; }
		}
	}

	/// <summary>
	/// Save writes every value to one file (PLAYERPREFS_PATH, else .playerprefs.json in the home
	/// folder), read again at the next start.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string[]> s_values;

		static string FilePath {
			get {
				string path = Environment.GetEnvironmentVariable ("PLAYERPREFS_PATH");
				return string.IsNullOrEmpty (path) ? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".playerprefs.json") : path;
			}
		}

		static Dictionary<string, string[]> Values {
			get {
				if (s_values == null) {
					s_values = File.Exists (FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string[]>> (File.ReadAllText (FilePath)) : new Dictionary<string, string[]> ();
				}
				return s_values;
			}
		}

		internal static void Reload ()
		{
			s_values = null;
		}

		static void Set (string key, string type, IFormattable value)
		{
			Values [key] = new string[] { type, value.ToString (null, CultureInfo.InvariantCulture) };
		}

		static string Get (string key, string type)
		{
			string[] value;
			return Values.TryGetValue (key, out value) && value [0] == type ? value [1] : null;
		}

		public static void SetInt (string key, int value)
		{
			Set (key, "int", value);
		}

		public static void SetFloat (string key, float value)
		{
			Set (key, "float", value);
		}

		public static void SetString (string key, string value)
		{
			Values [key] = new string[] { "string", value };
		}

		public static int GetInt (string key)
		{
			string value = Get (key, "int");
			return value == null ? 0 : int.Parse (value, CultureInfo.InvariantCulture);
		}

		public static float GetFloat (string key)
		{
			string value = Get (key, "float");
			return value == null ? 0f : float.Parse (value, CultureInfo.InvariantCulture);
		}

		public static string GetString (string key)
		{
			return Get (key, "string") ?? "";
		}

		public static void Save ()
		{
			File.WriteAllText (FilePath, JsonSerializer.Serialize (Values));
		}
	}

	public class TextAsset : Object
	{
		public TextAsset (string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public static class Resources
	{
		/// <summary>
		/// Reads Resources/&lt;path&gt;.txt beside the program; null when there is none.
		/// </summary>
		public static T Load<T> (string path) where T : Object
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			if (typeof(T) != typeof(TextAsset) || !File.Exists (file)) {
				return null;
			}
			return (T)(Object)new TextAsset (File.ReadAllText (file)) { name = path };
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Host.Print ("log: " + message);
		}

		public static void LogError (object message)
		{
			Host.Print ("error: " + message);
		}
	}

	public static class LayerMask
	{
		public static string LayerToName (int layer)
		{
			string name;
			return Host.layerNames.TryGetValue (layer, out name) ? name : "";
		}
	}

	public class AndroidJavaObject
	{
		protected readonly string className;

		public AndroidJavaObject (string className, params object[] args)
		{
			this.className = className;
		}

		protected void Print (string method, object[] args)
		{
			Host.Print ("android: " + className + "." + method + "(" + string.Join (", ", args) + ")");
		}

		public void Call (string methodName, params object[] args)
		{
			Print (methodName, args);
		}

		public override string ToString ()
		{
			return className;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className)
		{
		}

		public void CallStatic (string methodName, params object[] args)
		{
			Print (methodName, args);
		}

		public T GetStatic<T> (string fieldName)
		{
			return (T)(object)new AndroidJavaObject (className + "." + fieldName);
		}
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ExecuteInEditModeAttribute : Attribute
	{
	}
}
