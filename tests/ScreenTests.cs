using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	/// <summary>
	/// Reads the label of the nth stage button found, which holds the stage number, or "?" when the
	/// stage is locked.
	/// </summary>
	static UILabel StageLabel (int n)
	{
		return Find ("StageSelectButton", n).GetComponentInChildren<UILabel> ();
	}

	[Fact]
	public void TitleStartsMusicAndAdsOnceAndShowsTheStoryOnlyTheFirstTime ()
	{
		Load ("Title");
		Assert.Equal ("title_en", Get<SpriteRenderer> ("Title").sprite.name);
		// On this first start the story has not been seen, so the story scene opens and is marked
		// as seen.
		Do ("click StartButton", "wait 1.5");
		Assert.Equal ("Story", Application.loadedLevelName);
		Assert.True (SaveDataManager.Instance.GetBool ("story", "hasSeenStory"));
		GameManager.Instance.GoToTitle ();
		// On the second start from Title the seen flag is set, so start leads to Home instead.
		Do ("wait 0.5", "click StartButton", "wait 0.5");
		Assert.Equal ("Home", Application.loadedLevelName);
		// Single over all printed lines: passing through Title twice still started the music and
		// loaded the icon ad only once.
		Assert.Single (Host.Lines, line => line == "audio: play bgm");
		Assert.Single (Host.Lines, line => line.Contains ("loadIconAd"));
		Assert.True (SoundManager.Instance.IsBGMPlaying ());
	}

	[Fact]
	public void TitleAdButtonsGoToTheSdkAndItsExitCallbackQuits ()
	{
		Load ("Title");
		Do ("click OfferWallButton", "click PopupButton", "click ExitButton");
		Assert.True (Printed ("GameFeatAppController.show(com.unity3d.player.UnityPlayer.currentActivity)"));
		Assert.True (Printed ("loadPopupAd(com.unity3d.player.UnityPlayer.currentActivity, Main Camera)"));
		Assert.True (Printed ("loadExitPopupAd(com.unity3d.player.UnityPlayer.currentActivity, Main Camera)"));
		Assert.False (Host.HasQuit);
		// The exit popup does not quit by itself; only the didFinishGameFeatPopup message sent to
		// the Main Camera object ends the application.
		Do ("send \"Main Camera\" didFinishGameFeatPopup");
		Assert.True (Host.HasQuit);
	}

	[Fact]
	public void CreditAndStoryLeadToTitleAndHome ()
	{
		Load ("Credit");
		Do ("click TitleButton", "wait 0.5");
		Assert.Equal ("Title", Application.loadedLevelName);
		Load ("Story");
		Assert.True (Printed ("log: current_lang: en"));
		Do ("click HomeButton", "wait 0.5");
		Assert.Equal ("Home", Application.loadedLevelName);
	}

	[Fact]
	public void HomeEnablesStagesUpToTheLastSavedAndStartsTheChosenOne ()
	{
		Load ("Title");
		// Saving before Home loads unlocks stages 1 and 2 (lastStageId 2) and gives stage 1 three
		// stars, which Home shows as "stars_3".
		SaveDataManager.Instance.SaveInt ("quest", "lastStageId", 2);
		SaveDataManager.Instance.SaveInt ("quest_star", "1", 3);
		Load ("Home");
		Assert.True (Printed ("visibleIconAd("));
		// The first page holds 25 buttons.
		Assert.Equal (25, Host.Objects ().Count (go => go.name == "StageSelectButton(Clone)"));
		Assert.Equal (new Vector3 (60f, 100f, 0f).ToString (), Find ("StageSelectButton", 9).transform.localPosition.ToString ());
		Assert.Equal ("1", StageLabel (1).text);
		Assert.Equal ("stars_3", Find ("StageSelectButton", 1).GetComponentsInChildren<UISprite> () [0].spriteName);
		Assert.Equal ("2", StageLabel (2).text);
		Assert.Equal ("?", StageLabel (3).text);
		Assert.Equal (Color.gray, StageLabel (3).color);
		// Clicking locked stage 3 and waiting 2.5 s leaves the scene on Home, while unlocked stage
		// 2 first triggers the player's Clear animation and then loads Stage2.
		Do ("click StageSelectButton 3", "wait 2.5");
		Assert.Equal ("Home", Application.loadedLevelName);
		Do ("click StageSelectButton 2");
		Assert.Equal ("Clear", Get<Animator> ("Player").lastTrigger);
		Do ("wait 2.5");
		Assert.Equal ("Stage2", Application.loadedLevelName);
		Assert.True (Printed ("invisibleIconAd("));
	}

	[Fact]
	public void HomePagesEndWithOneEmptyPage ()
	{
		Load ("Home");
		Assert.False (Active ("PreviousPageButton"));
		Do ("click NextPageButton");
		Assert.Equal ("2", Get<UILabel> ("PageLabel").text);
		// Page 2 holds only 5 buttons and page 3 none, with ToBeUpdatedLabel shown and no next
		// button, so paging stops after one empty page.
		Assert.Equal (5, Host.Objects ().Count (go => go.name == "StageSelectButton(Clone)"));
		Assert.Equal ("?", StageLabel (5).text);
		Assert.False (Active ("ToBeUpdatedLabel"));
		Do ("click NextPageButton");
		Assert.Equal ("3", Get<UILabel> ("PageLabel").text);
		Assert.False (Active ("StageSelectButton(Clone)"));
		Assert.True (Active ("ToBeUpdatedLabel"));
		Assert.False (Active ("NextPageButton"));
		// Two back clicks return to page 1, where the previous button hides again and the buttons
		// are numbered from 1.
		Do ("click PreviousPageButton", "click PreviousPageButton");
		Assert.Equal ("1", Get<UILabel> ("PageLabel").text);
		Assert.False (Active ("PreviousPageButton"));
		Assert.Equal ("1", StageLabel (1).text);
	}

	[Theory]
	[InlineData ("TreasureButton", "Treasure")]
	[InlineData ("SettingButton", "Setting")]
	[InlineData ("TitleButton", "Title")]
	[InlineData ("StoryButton", "Story")]
	public void HomeButtonsLeadToTheirScenes (string button, string scene)
	{
		Load ("Home");
		Do ("click " + button, "wait 1.5");
		Assert.Equal (scene, Application.loadedLevelName);
	}

	[Fact]
	public void SettingGoesBackHome ()
	{
		Load ("Title");
		Do ("click StartButton", "wait 1.5");
		GameManager.Instance.GoToSetting ();
		Do ("wait 0.5", "click HomeButton", "wait 0.5");
		Assert.Equal ("Home", Application.loadedLevelName);
	}

	[Fact]
	public void TreasureScreenTitlesCollectedTreasuresInCompactEnglishRows ()
	{
		Load ("Title");
		SaveDataManager.Instance.SaveBool ("treasure", "2", true);
		Load ("Treasure");
		// Five rows are built; only treasure 2 is saved as collected, so row 1 shows "???" and the
		// count reads 001/005.
		Assert.Equal (5, Host.Objects ().Count (go => go.name == "TreasureDetail(Clone)"));
		Assert.Equal ("No1: ???", Get<UILabel> ("TitleLabel").text);
		Assert.Equal ("No2: Silver Key", Find ("TitleLabel", 2).GetComponent<UILabel> ().text);
		Assert.False (Active ("DetailLabel"));
		// English rows without detail text are 0.17 apart, so the fifth row (index 4) sits at
		// -0.17 × 4 = -0.68.
		Assert.Equal (-0.17f * 4, Find ("TreasureDetail", 5).transform.localPosition.y, 3);
		Assert.Equal ("001/005", Get<UILabel> ("TreasureNumLabel").text);
		Do ("click HomeButton", "wait 0.5");
		Assert.Equal ("Home", Application.loadedLevelName);
	}

	[Fact]
	public void JapaneseTreasureRowsShowTheDetailOfCollectedOnes ()
	{
		Host.Language = SystemLanguage.Japanese;
		Load ("Title");
		SaveDataManager.Instance.SaveBool ("treasure", "1", true);
		Load ("Treasure");
		Assert.Equal ("No1: 古いコンパス", Get<UILabel> ("TitleLabel").text);
		Assert.Equal ("いつもゴールを指している。", Get<UILabel> ("DetailLabel").text);
		Assert.Equal ("No2: ???", Find ("TitleLabel", 2).GetComponent<UILabel> ().text);
		Assert.Equal ("", Find ("DetailLabel", 2).GetComponent<UILabel> ().text);
		// With detail lines shown the Japanese rows are 0.3 apart, so the fifth row is at -0.3 × 4
		// = -1.2.
		Assert.Equal (-0.3f * 4, Find ("TreasureDetail", 5).transform.localPosition.y, 3);
	}

	[Fact]
	public void SceneChangesFadeAndKeepOneOfEachManager ()
	{
		Load ("Title");
		GameManager manager = GameManager.Instance;
		// Timeline: 0.1 s after the click Title is still loaded, at 0.3 s Credit is loaded with
		// the fade still mostly opaque, and at 0.6 s the fade alpha is below 0.1.
		Do ("click CreditButton", "wait 0.1");
		Assert.Equal ("Title", Application.loadedLevelName);
		Do ("wait 0.2");
		Assert.Equal ("Credit", Application.loadedLevelName);
		Assert.True (GUI.color.a > 0.5f);
		Host.Frame ();
		Assert.Same (manager, GameManager.Instance);
		// The managers and camera carried over from Title must not be duplicated by the new
		// scene's own copies.
		foreach (string name in new[] { "GameManager", "FadeManager", "SaveDataManager", "LocalizationManager", "SoundManager", "Utility", "Main Camera" }) {
			Assert.Single (Host.Objects (), go => go.name == name);
		}
		Do ("wait 0.3");
		Assert.True (GUI.color.a < 0.1f);
		Assert.False (Utility.Instance.isAndroid ());
		SoundManager.Instance.StopBGM ();
		Assert.False (SoundManager.Instance.IsBGMPlaying ());
		Assert.True (Printed ("audio: stop bgm"));
	}

	[Fact]
	public void SavedValuesAreReadBackAfterARestart ()
	{
		Load ("Title");
		SaveDataManager.Instance.SaveInt ("quest", "lastStageId", 4);
		SaveDataManager.Instance.SaveFloat ("test", "float", 1.5f);
		SaveDataManager.Instance.SaveString ("test", "string", "text");
		SaveDataManager.Instance.SaveBool ("test", "bool", true);
		// Reset and Scenes.Register repeat the constructor's setup without choosing a new
		// preferences path, so loading Title again reads the values saved before the reset.
		Host.Reset ();
		Scenes.Register ();
		Load ("Title");
		Assert.Equal (4, SaveDataManager.Instance.GetInt ("quest", "lastStageId"));
		Assert.Equal (1.5f, SaveDataManager.Instance.GetFloat ("test", "float"));
		Assert.Equal ("text", SaveDataManager.Instance.GetString ("test", "string"));
		Assert.True (SaveDataManager.Instance.GetBool ("test", "bool"));
		// A key that was never saved reads as false.
		Assert.False (SaveDataManager.Instance.GetBool ("test", "missing"));
	}

	[Fact]
	public void TextsFollowTheSystemLanguage ()
	{
		Host.Language = SystemLanguage.Japanese;
		Load ("Title");
		Assert.Equal ("title_ja", Get<SpriteRenderer> ("Title").sprite.name);
		Assert.Equal ("宝箱を見つけた！", LocalizationManager.Instance.Localize ("TickerTreasureFound"));
		// An unknown key comes back unchanged as its own text.
		Assert.Equal ("NoSuchKey", LocalizationManager.Instance.Localize ("NoSuchKey"));
		Load ("Story");
		Assert.True (Printed ("log: current_lang: ja"));
	}

	/// <summary>
	/// For 640×1136 the root height grows to 1136; for 768×1024 it stays 960. The exit button's y
	/// scales with it: -0.8 × 1136 / 960 ≈ -0.947, and -0.8 at 960.
	/// </summary>
	[Theory]
	[InlineData (640, 1136, 1136)]
	[InlineData (768, 1024, 960)]
	public void TallScreensGrowTheRootAndMoveTheOffsetButtonOnce (int width, int height, int rootHeight)
	{
		Host.SetScreen (width, height);
		Load ("Title");
		Host.Run (0.1f);
		Assert.Equal (rootHeight, Get<UIRoot> ("UIRoot").manualHeight);
		Assert.Equal (-0.8f * rootHeight / 960, Find ("ExitButton").transform.position.y, 3);
	}

	[Fact]
	public void AdsGoThroughTheSdk ()
	{
		Load ("Title");
		// Loading Title activates the ad SDK through the Android bridge, with three true flags.
		Assert.True (Printed ("GameFeatUnityPlugin.activateGF(com.unity3d.player.UnityPlayer.currentActivity, True, True, True)"));
		Host.Lines.Clear ();
		Do ("pause true");
		// Pausing prints exactly one line, the icon-ad stop call, and unpausing ends with the
		// start call.
		Assert.Equal (new[] { "android: jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin.stopIconAd(com.unity3d.player.UnityPlayer.currentActivity)" }, Host.Lines);
		Do ("pause false");
		Assert.EndsWith ("startIconAd(com.unity3d.player.UnityPlayer.currentActivity)", Host.Lines.Last ());
		GameFeatManager ads = GameFeatManager.Instance;
		ads.ShowIcon (new Vector2 (10, 20), new Vector2 (30, 40));
		// ShowIcon passes its second vector before its first: (10, 20), (30, 40) prints 30, 40,
		// 10, 20.
		Assert.True (Printed ("setIconAd(com.unity3d.player.UnityPlayer.currentActivity, 30, 40, 10, 20)"));
		Host.Lines.Clear ();
		ads.invisibleIconAd ();
		ads.visibleIconAd ();
		ads.StopIconAd ();
		// Each line is cut before its '(' and split on '.', keeping the last part: "android:
		// jp.….invisibleIconAd(…)" becomes "invisibleIconAd", so the order of the three calls is
		// checked.
		Assert.Equal (new[] { "invisibleIconAd", "visibleIconAd", "stopIconAd" }, Host.Lines.Select (line => line.Substring (0, line.IndexOf ('(')).Split ('.').Last ()));
	}
}
