/*
 * Persistent singleton that turns screen requests into scene loads. Each GoTo method picks a scene
 * name, and LoadLevel hands it to FadeManager, which fades out, loads and fades in over 0.2
 * seconds each way by default.
 */
using UnityEngine;

public class GameManager : SingletonMonoBehaviour<GameManager>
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

	public void GoHome ()
	{
		LoadLevel ("Home");
	}

	public void GoToSampleQuest (string stageId)
	{
		LoadLevel ("Sample");
	}

	public void GoToQuest (string stageId)
	{
		// Quest scene names are built by concatenation, so stageId "3" loads scene "Stage3".
		LoadLevel ("Stage" + stageId);
	}

	public void GoToTreasure ()
	{
		LoadLevel ("Treasure");
	}

	public void GoToSetting ()
	{
		LoadLevel ("Setting");
	}

	public void GoToTitle ()
	{
		LoadLevel ("Title");
	}

	public void GoToStory ()
	{
		// The story scene gets a slower fade of 1 second each way.
		LoadLevel ("Story", 1.0F);
	}

	public void GoToCredit ()
	{
		LoadLevel ("Credit");
	}

	public void LoadLevel (string SceneName, float duration = 0.2f)
	{
		FadeManager.Instance.LoadLevel (SceneName, duration);
	}
}
