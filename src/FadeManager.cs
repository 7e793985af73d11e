/*
 * Fades the screen to black, switches scene, then fades back in, from one object that persists
 * across scene loads. LoadLevel starts the TransScene coroutine, which raises the shared fadeAlpha
 * from 0 to 1 over the interval, loads the scene, then lowers it back to 0. While isFading is set,
 * OnGUI draws a full-screen black quad at that alpha.
 */
using UnityEngine;
using System.Collections;

public class FadeManager : SingletonMonoBehaviour<FadeManager>
{
	private Texture2D blackTexture;
	private float fadeAlpha;
	private bool isFading;
	
	public void Awake ()
	{
		// The default singleton guard, Don't remove.
		if (this != Instance) {
			Destroy (this.gameObject);
			return;
		}

		DontDestroyOnLoad (this.gameObject);

		blackTexture = new Texture2D (32, 32, TextureFormat.RGB24, false);
		blackTexture.ReadPixels (new Rect (0, 0, 32, 32), 0, 0, false);
		blackTexture.SetPixel (0, 0, Color.white);
		blackTexture.Apply ();
	}
	
	public void OnGUI ()
	{
		if (isFading) {
			GUI.color = new Color (0, 0, 0, fadeAlpha);

			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), blackTexture);
		}
	}
	
	public void LoadLevel (string scene, float interval)
	{
		StartCoroutine (TransScene (scene, interval));
	}
	
	private IEnumerator TransScene (string scene, float interval)
	{
		isFading = true;
		float time = 0;
		while (time <= interval) {
			// Alpha is the elapsed fraction of the interval; for example, an interval of 0.2 at
			// time 0.1 gives 0.5.
			fadeAlpha = Mathf.Lerp (0f, 1f, time / interval);
			time += Time.deltaTime;
			yield return null;
		}
		
		// The coroutine keeps running after this load only because Awake marked the object
		// DontDestroyOnLoad, so it can fade the new scene in.
		Application.LoadLevel (scene);

		time = 0;
		while (time <= interval) {
			fadeAlpha = Mathf.Lerp (1f, 0f, time / interval);
			time += Time.deltaTime;
			yield return null;
		}
		isFading = false;
	}
}
