// Small working replacement of NGUI's Localization: a language is the text asset of that name, made
// of "Key = Value" lines; English when there is no such asset.
using System.Collections.Generic;
using UnityEngine;

public class Localization
{
	static Localization s_instance;
	readonly Dictionary<string, string> m_values = new Dictionary<string, string> ();
	string m_language;

	public static Localization instance {
		get { return s_instance ?? (s_instance = new Localization ()); }
	}

	public string currentLanguage {
		get { return m_language; }
		set {
			TextAsset asset = Resources.Load<TextAsset> (value) ?? Resources.Load<TextAsset> ("English");
			m_language = asset == null ? value : asset.name;
			m_values.Clear ();
			if (asset == null) {
				return;
			}
			foreach (string line in asset.text.Split ('\n')) {
				int equals = line.IndexOf ('=');
				if (equals > 0) {
					m_values [line.Substring (0, equals).Trim ()] = line.Substring (equals + 1).Trim ();
				}
			}
		}
	}

	/// <summary>
	/// The value for the key in the current language, or the key itself when it is missing.
	/// </summary>
	public static string Localize (string key)
	{
		string value;
		return instance.m_values.TryGetValue (key, out value) ? value : key;
	}
}
