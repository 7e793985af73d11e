/*
 * Drives an Android Java ad plugin through Unity's JNI wrappers. Each method looks up the running
 * Activity from Unity's player class and passes it as the first argument to a plugin method. Awake
 * activates the plugin once, for the surviving instance only. OnApplicationPause stops icon ads on
 * pause and reactivates the plugin and restarts them on return. The Show and icon methods request
 * popups, an offer wall or icon ads, and didFinishGameFeatPopup quits the application.
 */
using UnityEngine;

public class GameFeatManager : SingletonMonoBehaviour<GameFeatManager>
{
	public void Awake ()
	{
		// The default singleton guard, Don't remove.
		if (this != Instance) {
			Destroy (this.gameObject);
			return;
		}
		
		DontDestroyOnLoad (this.gameObject);

		// activate
		AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		// currentActivity is the static field on Unity's player class that holds the Activity the
		// game runs in.
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaClass localClass = new AndroidJavaClass ("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
		// activateGF receives the Activity and three boolean flags, and they are all true here and
		// on every resume.
		localClass.CallStatic ("activateGF", new object[] { activity, true, true, true });
	}

	void Start ()
	{

	}

	/// <summary>
	/// Unity calls this with true when the app is paused or sent to the background, and with false
	/// when it returns.
	/// </summary>
	void OnApplicationPause (bool pauseStatus)
	{
		AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaClass localClass = new AndroidJavaClass ("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");

		if (pauseStatus == false) {
			localClass.CallStatic ("activateGF", new object[] { activity, true, true, true });
		}

		// On pause only the icon ads are stopped; on resume the plugin is activated and icon ads
		// are started again.
		if (pauseStatus == true) {
			localClass.CallStatic ("stopIconAd", new object[] { activity });
		} else {
			playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			activity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
			localClass = new AndroidJavaClass ("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
			localClass.CallStatic ("activateGF", new object[] { activity, true, true, true });
			
			localClass.CallStatic ("startIconAd", new object[] { activity });
		}
	}
	
	void Update ()
	{
	
	}

	public void ShowPopup (GameObject callBackObj)
	{
		AndroidJavaClass localClass = new AndroidJavaClass ("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
		// current activity
		AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
		localClass.CallStatic ("loadPopupAd", new object[] { activity, "Main Camera" });
	}

	public void ShowOfferWall ()
	{
		Debug.Log ("show offer wall");
		// Unlike the other methods, this creates an instance of the SDK's app controller class and
		// calls its instance method show with the Activity, rather than a static plugin method.
		AndroidJavaObject appController = new AndroidJavaObject ("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
		AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
		appController.Call ("show", new object[] { activity });
	}

	void didShowGameFeat (string msg)
	{
		
	}

	void didCloseGameFeat (string msg)
	{
		
	}

	public void ShowFinishPopup ()
	{
		AndroidJavaClass localClass = new AndroidJavaClass ("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
		// current activity
		AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
		// Same call shape as ShowPopup but requests the exit popup, which pairs with
		// didFinishGameFeatPopup quitting the app.
		localClass.CallStatic ("loadExitPopupAd", new object[] { activity, "Main Camera" });
	}

	/// <summary>
	/// Quits the application whenever this handler runs; msg is ignored.
	/// </summary>
	void didFinishGameFeatPopup (string msg)
	{
		Application.Quit ();
	}

	public void ShowIcon (Vector2 position, Vector2 size)
	{
		AndroidJavaClass localClass = new AndroidJavaClass ("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
		AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
		// The calls run in sequence: initIconAd first, then setIconAd with width, height, x and y
		// taken from size and position, then loadIconAd.
		localClass.CallStatic ("initIconAd", new object[] { activity });
		localClass.CallStatic ("setIconAd", new object[] { activity, size.x, size.y, position.x, position.y });
		localClass.CallStatic ("loadIconAd", new object[] { activity });
	}

	public void StopIconAd ()
	{
		AndroidJavaClass localClass = new AndroidJavaClass ("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
		AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
		// The same stop call that OnApplicationPause makes on pause, exposed so callers can stop
		// icon ads directly.
		localClass.CallStatic ("stopIconAd", new object[] { activity });
	}

	/// <summary>
	/// Hides the icon ads; visibleIconAd below shows them. Both forward only the Activity to the
	/// plugin method of the same name.
	/// </summary>
	public void invisibleIconAd ()
	{
		AndroidJavaClass localClass = new AndroidJavaClass ("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
		AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
		localClass.CallStatic ("invisibleIconAd", new object[] { activity });
	}

	public void visibleIconAd ()
	{
		AndroidJavaClass localClass = new AndroidJavaClass ("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
		AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
		localClass.CallStatic ("visibleIconAd", new object[] { activity });
	}
}
