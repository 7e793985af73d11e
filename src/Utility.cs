/*
 * Persistent singleton offering platform checks that search SystemInfo.operatingSystem for
 * "iPhone" or "Android". Contains is case-sensitive, so other spellings return false.
 */
using UnityEngine;

public class Utility : SingletonMonoBehaviour<Utility>
{
	public void Awake ()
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

	public bool isIOS ()
	{
		return SystemInfo.operatingSystem.Contains ("iPhone");
	}
	
	public bool isAndroid ()
	{
		return SystemInfo.operatingSystem.Contains ("Android");
	}
}
