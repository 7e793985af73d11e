/*
 * Story-scene script that logs the device language code at start and lets the UI return to Home
 * through GameManager.
 */
using UnityEngine;

public class StoryController : MonoBehaviour
{
	void Start ()
	{
		Debug.Log ("current_lang: " + LocalizationManager.Instance.Lang());
	}
	
	void Update ()
	{
	
	}

	public void GoHome ()
	{
		GameManager.Instance.GoHome ();
	}
}
