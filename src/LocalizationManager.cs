/*
 * Persistent singleton for language. It maps the device language to "ja" or "en", forwards string
 * keys to Localization, and loads per-language JSON data from Resources.
 */
using UnityEngine;
using MiniJSON;

public class LocalizationManager : SingletonMonoBehaviour<LocalizationManager>
{
	public void Awake ()
	{
		// The default singleton guard, Don't remove.
		if (this != Instance) {
			Destroy (this.gameObject);
			return;
		}
		
		DontDestroyOnLoad (this.gameObject);
		// Localization receives the enum name, such as "Japanese", not the two-letter code that
		// Lang returns.
		Localization.instance.currentLanguage = Application.systemLanguage.ToString ();
	}

	public string Lang ()
	{
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			return "ja";
		} else {
			return "en";
		}
	}

	public string Localize (string key)
	{
		return Localization.Localize (key);
	}

	public object LocalizeData (string key)
	{
		// Example: key "stages" on a Japanese device loads the TextAsset "stages_ja"; every other
		// system language gets the "_en" file.
		string filename = key + "_" + Lang ();

		var obj = Resources.Load<TextAsset> (filename);
		var data = GameObject.Instantiate (obj) as TextAsset;
		return Json.Deserialize (data.text);
	}

	void Start ()
	{

	}
	
	void Update ()
	{
	}
}
