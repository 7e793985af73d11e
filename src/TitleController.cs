/*
 * Title screen logic. On start it plays background music and requests icon ads only when music is
 * not already playing, so returning to the title while music runs adds no new ads. Devices whose
 * language isn't Japanese get the English title sprite. GoHome sends first-time players to the
 * story scene, tracked by a saved flag, and everyone else to Home. The remaining methods forward
 * to GameManager and GameFeatManager.
 */
using UnityEngine;

public class TitleController : MonoBehaviour
{
	public GameObject title;
	public Sprite englishTitleSprite;


	// Use this for initialization
	void Start ()
	{
		// play bgm
		if (!SoundManager.Instance.IsBGMPlaying ()) {
			SoundManager.Instance.PlayBGM ();
			ShowIconAd ();
		}

		// localize
		if (LocalizationManager.Instance.Lang () != "ja") {
			SpriteRenderer titleSprite = title.GetComponent<SpriteRenderer> ();
			titleSprite.sprite = englishTitleSprite;
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

	void OnDisable ()
	{
	}

	public void GoHome ()
	{
		bool hasSeen = SaveDataManager.Instance.GetBool (Constant.SAVE_CATEGORY_STORY, "hasSeenStory");
		if (!hasSeen) {
			// The flag is saved before the scene load, so only the first call ever goes to the
			// story.
			SaveDataManager.Instance.SaveBool (Constant.SAVE_CATEGORY_STORY, "hasSeenStory", true);
			GameManager.Instance.GoToStory ();
			return;
		}

		GameManager.Instance.GoHome ();
	}

	public void GoToCredit ()
	{
		GameManager.Instance.GoToCredit ();
	}

	public void ShowOfferWall ()
	{
		GameFeatManager.Instance.ShowOfferWall ();
	}

	public void ShowIconAd ()
	{
		AndroidJavaClass gfClass = new AndroidJavaClass ("jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin");
		AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");

		gfClass.CallStatic ("initIconAd", new object[] { activity });

		// set icon
		int iconSize = (int)(Screen.width / 5.5);
		int y = Screen.height - iconSize;
		for (int i = 0; i < 4; i++) {
			int x = (int)(iconSize * 0.75) + iconSize * i;
			// setIconAd is called once for each of the four slots before the single loadIconAd.
			gfClass.CallStatic ("setIconAd", new object[] { activity, iconSize, iconSize, x, y });
		}
		gfClass.CallStatic ("loadIconAd", new object[] { activity });
	}

	public void ShowExitPopup ()
	{
		GameFeatManager.Instance.ShowFinishPopup ();
	}

	public void ShowPopup ()
	{
		GameFeatManager.Instance.ShowPopup (gameObject);
	}

}
