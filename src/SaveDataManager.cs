/*
 * Persistent singleton that stores typed values in PlayerPrefs under keys built as category,
 * colon, key. Each save writes to disk at once with PlayerPrefs.Save. Reads return PlayerPrefs'
 * defaults (0, 0.0 or an empty string) when nothing is stored.
 */
using UnityEngine;

public class SaveDataManager : SingletonMonoBehaviour<SaveDataManager>
{
	void Awake ()
	{
		// The default singleton guard, Don't remove.
		if (this != Instance) {
			Destroy (this.gameObject);
			return;
		}
		DontDestroyOnLoad (this.gameObject);
	}

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	public void SaveFloat (string category, string key, float value)
	{
		PlayerPrefs.SetFloat (GenKey (category, key), value);
		PlayerPrefs.Save ();
	}

	public void SaveInt (string category, string key, int value)
	{
		PlayerPrefs.SetInt (GenKey (category, key), value);
		PlayerPrefs.Save ();
	}

	public void SaveString (string category, string key, string value)
	{
		PlayerPrefs.SetString (GenKey (category, key), value);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Bools are stored as ints: 1 for true and 0 for false.
	/// </summary>
	public void SaveBool (string category, string key, bool value)
	{
		int v = value ? 1 : 0;
		SaveInt (category, key, v);
	}

	private string GenKey (string category, string key)
	{
		// Example: category "story" and key "hasSeenStory" give the key "story:hasSeenStory".
		return category + ":" + key;
	}

	public float GetFloat (string category, string key)
	{
		return PlayerPrefs.GetFloat (GenKey (category, key));
	}
	
	public int GetInt (string category, string key)
	{
		return PlayerPrefs.GetInt (GenKey (category, key));
	}
	
	public string GetString (string category, string key)
	{
		return PlayerPrefs.GetString (GenKey (category, key));
	}
	
	public bool GetBool (string category, string key) {
		// Only a stored 1 reads as true; a missing key reads as 0, so it returns false.
		return GetInt(category, key) == 1;
	}
}
