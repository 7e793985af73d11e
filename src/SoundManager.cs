/*
 * Persistent singleton wrapping the AudioSource on its own object. The source is set to loop, so
 * background music keeps playing across scene loads, and Awake requires that component on the same
 * object.
 */
using UnityEngine;

public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
	private AudioSource m_audioSource;

	public void Awake ()
	{
		// The default singleton guard, Don't remove.
		if (this != Instance) {
			Destroy (this.gameObject);
			return;
		}
		DontDestroyOnLoad (this.gameObject);
		
		m_audioSource = GetComponent<AudioSource> ();
		m_audioSource.loop = true;
	}

	public void PlayBGM ()
	{
		m_audioSource.Play ();
	}

	public void StopBGM ()
	{
		m_audioSource.Stop ();
	}

	public bool IsBGMPlaying ()
	{
		return m_audioSource.isPlaying;
	}
}
