using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
	/// <summary>
	/// Looked up on every use, since Load and scene changes replace the scene's objects.
	/// </summary>
	static GameController Game {
		get { return Object.FindObjectOfType<GameController> (); }
	}

	static PlayerController Player {
		get { return Object.FindObjectOfType<PlayerController> (); }
	}

	static TimerController Timer {
		get { return Object.FindObjectOfType<TimerController> (); }
	}

	static CameraForceScroll Scroll {
		get { return Object.FindObjectOfType<CameraForceScroll> (); }
	}

	static float CameraY {
		get { return Camera.main.transform.position.y; }
	}

	[Fact]
	public void StageCountsDownThenPlaysWithTimerMenuAndTutorial ()
	{
		Load ("Stage1");
		// Countdown: "3" at load, "2" after 1.1 s, and "Start!!" at 3.1 s with the timer still at
		// 60 and no menu button; at 4.1 s the label is gone, the menu shows and play has begun.
		Assert.Equal ("3", Get<UILabel> ("StartLabel").text);
		Host.Run (1.1f);
		Assert.Equal ("2", Get<UILabel> ("StartLabel").text);
		Host.Run (2f);
		Assert.Equal ("Start!!", Get<UILabel> ("StartLabel").text);
		Assert.False (Active ("MenuButton"));
		Assert.Equal (60f, Timer.restTime);
		Host.Run (1f);
		Assert.False (Active ("StartLabel"));
		Assert.True (Active ("MenuButton"));
		Assert.True (Game.IsPlaying ());
		Host.Run (1f);
		// Timer text is three digits of seconds, a colon and two more digits, so two seconds after
		// "Start!!" it reads "058:".
		Assert.StartsWith ("058:", Get<UILabel> ("TimerLabel").text);
		Assert.StartsWith ("Move with the arrow keys", Get<UILabel> ("TickerLabel").text);
		Host.Run (9f);
		Assert.Equal ("", Get<UILabel> ("TickerLabel").text);
	}

	[Fact]
	public void OnlyTheFirstThreeStagesShowATutorial ()
	{
		StartStage ("3");
		// Stage 3's ticker still shows a tutorial line, while stage 4's is empty.
		Assert.Equal ("Look for the treasure chest on the way.", Get<UILabel> ("TickerLabel").text);
		StartStage ("4");
		Assert.Equal ("", Get<UILabel> ("TickerLabel").text);
	}

	[Fact]
	public void KeysMoveThePlayerAtFourUnitsASecondOnlyWhilePlaying ()
	{
		Load ("Stage1");
		// Keys held during the countdown do nothing; once play starts, half a second on RightArrow
		// moves the player about 1.92 and the animator speed reads 4.
		Do ("hold D 1");
		Assert.Equal (0f, PlayerPosition.x);
		Host.Run (3.1f);
		Do ("hold RightArrow 0.5");
		Assert.Equal (1.92f, PlayerPosition.x, 2);
		Assert.Equal (4f, Get<Animator> ("Player").GetFloat ("Speed"));
		Do ("hold X 0.1");
		Assert.Equal ("Attack", Get<Animator> ("Player").lastTrigger);
		float x = PlayerPosition.x;
		// With the menu open, holding A leaves x unchanged.
		Do ("click MenuButton", "hold A 0.5");
		Assert.Equal (x, PlayerPosition.x);
	}

	[Fact]
	public void DragMovesThePlayerAtTheDragsSpeedCappedAtTen ()
	{
		StartStage ();
		Do ("drag 320 480 320 600 1");
		Assert.Equal (2.45f, PlayerPosition.y, 1);
		float y = PlayerPosition.y;
		// This drag covers four times the distance in a fifth of the time, yet the player gains
		// only 1.8, under ten units a second times 0.2 s = 2.
		Do ("drag 320 480 320 960 0.2");
		Assert.Equal (y + 1.8f, PlayerPosition.y, 1);
	}

	[Fact]
	public void StarsLightTheNextSpriteAndStopAtThree ()
	{
		StartStage ();
		// Walking up collects the first star, which lights StarSprite1 and leaves StarSprite2
		// unlit; one frame later two Star objects remain.
		HoldUntil (KeyCode.W, () => Game.starNum == 1);
		Assert.Equal ("star_2", Get<UISprite> ("StarSprite1").spriteName);
		Assert.Equal ("star_1", Get<UISprite> ("StarSprite2").spriteName);
		Host.Frame ();
		Assert.Equal (2, Host.Objects ().Count (go => go.name == "Star"));
		HoldUntil (KeyCode.W, () => Game.starNum == 3);
		// A fourth star placed on the player after three are collected is removed on contact, but
		// the count stays at 3.
		GameObject fourth = new GameObject ("Star");
		fourth.transform.position = PlayerPosition;
		fourth.AddComponent<BoxCollider2D> ();
		fourth.AddComponent<StarController> ();
		Host.Run (0.5f);
		Assert.False (Active ("Star"));
		Assert.Equal (3, Game.starNum);
	}

	[Fact]
	public void TheChestShowsItselfAndTheTickerThenGoesAtItsAnimationsEnd ()
	{
		StartStage ();
		// The chest sprite stays hidden until the player reaches it; finding it enables the sprite
		// and animator and sets the ticker.
		Assert.False (Get<SpriteRenderer> ("ChestSprite").enabled);
		HoldUntil (KeyCode.W, () => Game.isTreasureFound);
		Assert.True (Get<SpriteRenderer> ("ChestSprite").enabled);
		Assert.True (Get<Animator> ("ChestSprite").enabled);
		Assert.Equal ("You found a treasure chest!", Get<UILabel> ("TickerLabel").text);
		// The chest is removed only after its animation reports OnAnimationFinished.
		Do ("send TreasureChest OnAnimationFinished", "wait 0.02");
		Assert.False (Active ("TreasureChest"));
	}

	[Fact]
	public void StartersScrollTheCameraAndTheStopperGivesItBackToFollowing ()
	{
		StartStage ();
		// Walking up reaches a starter that sets a non-zero scrollY and turns off the camera's y
		// following.
		HoldUntil (KeyCode.W, () => Scroll.scrollY != 0f);
		Assert.Equal ("The screen starts scrolling!", Get<UILabel> ("TickerLabel").text);
		Assert.False (Object.FindObjectOfType<CameraFollow> ().followY);
		Host.Run (5f);
		float y = CameraY;
		Host.Run (1f);
		// Forced scroll moves the camera up one unit a second and keeps the player 4.5 below it.
		Assert.Equal (y + 1f, CameraY, 2);
		Assert.Equal (CameraY - 4.5f, PlayerPosition.y, 2);
		// The stopper sets scrollY back to 0 and hands y back to CameraFollow, which centers the
		// camera on the player within 3 s.
		HoldUntil (KeyCode.W, () => Scroll.scrollY == 0f);
		Assert.True (Object.FindObjectOfType<CameraFollow> ().followY);
		Host.Run (3f);
		Assert.Equal (PlayerPosition.y, CameraY, 1);
		// Each ToggleForceScrollY switches scrollY between 0 and 0.02.
		Do ("send GameController ToggleForceScrollY");
		Assert.Equal (0.02f, Scroll.scrollY);
		Do ("send GameController ToggleForceScrollY");
		Assert.Equal (0f, Scroll.scrollY);
	}

	[Fact]
	public void AReverseStarterScrollsBackwardsThroughAPauseUntilTheStopper ()
	{
		StartStage ();
		// The reverse starter is reached by going up to y 15 and then right, and it moves the
		// camera down one unit a second.
		HoldUntil (KeyCode.W, () => PlayerPosition.y >= 15f);
		HoldUntil (KeyCode.D, () => Scroll.scrollY < 0f);
		Assert.Equal ("The screen starts scrolling!", Get<UILabel> ("TickerLabel").text);
		float y = CameraY;
		Host.Run (0.5f);
		Assert.Equal (y - 0.5f, CameraY, 2);
		// The menu freezes the scroll: the camera holds still during 0.5 s paused, and scrolling
		// continues after resume.
		Do ("click MenuButton", "wait 0.5");
		Assert.Equal (y - 0.5f, CameraY, 2);
		Do ("click ResumeButton", "wait 0.5");
		Assert.Equal (y - 1f, CameraY, 2);
		HoldUntil (KeyCode.A, () => PlayerPosition.x <= 0f);
		HoldUntil (KeyCode.W, () => Scroll.scrollY == 0f);
		Assert.True (Object.FindObjectOfType<CameraFollow> ().followY);
		// Going back left and then up to the stopper ends the scroll with the player still alive.
		Assert.True (Player.IsAlive ());
	}

	[Fact]
	public void TouchingAWallKillsThePlayerThenGameOverShowsAfterThePopupAd ()
	{
		StartStage ();
		// Walking left from the start reaches a wall, which kills the player.
		HoldUntil (KeyCode.A, () => !Player.IsAlive ());
		Assert.Equal ("Dead", Get<Animator> ("Player").lastTrigger);
		Assert.True (Printed ("audio: one shot crash"));
		Assert.False (Game.IsPlaying ());
		Vector3 cameraPosition = Camera.main.transform.position;
		// The camera moves within 0.2 s after death, and the popup ad loads between 0.2 and 0.3 s.
		Host.Run (0.2f);
		Assert.NotEqual (cameraPosition, Camera.main.transform.position);
		Assert.False (Printed ("loadPopupAd"));
		Host.Run (0.1f);
		Assert.True (Printed ("loadPopupAd"));
		Assert.False (Active ("GameOverLabel"));
		float x = PlayerPosition.x;
		// Keys no longer move the dead player, and the game over label shows only after this extra
		// half second.
		Do ("hold D 0.5");
		Assert.Equal (x, PlayerPosition.x);
		Assert.True (Active ("GameOverLabel"));
		// Retry reloads Stage1 with the player at the start and a fresh countdown.
		Do ("click RetryButton", "wait 0.5");
		Assert.Equal ("Stage1", Application.loadedLevelName);
		Assert.Equal (0f, PlayerPosition.x);
		Assert.Equal ("3", Get<UILabel> ("StartLabel").text);
	}

	[Fact]
	public void TimeOverKillsThePlayerAndRRevivesWithARestartedTimer ()
	{
		StartStage ();
		// Running 60.5 s empties the 60 s timer, which kills the player.
		Host.Run (60.5f);
		Assert.True (Timer.IsTimeOver ());
		Assert.False (Player.IsAlive ());
		// R revives the player and restarts the timer near 60; after a second time-out the Home
		// button still leads home.
		Do ("hold R 0.1");
		Assert.True (Player.IsAlive ());
		Assert.True (Game.IsPlaying ());
		Assert.InRange (Timer.restTime, 59.5f, 60f);
		Do ("hold D 0.5");
		Assert.Equal (1.92f, PlayerPosition.x, 2);
		Host.Run (61f);
		Do ("wait 1", "click HomeButton", "wait 0.5");
		Assert.Equal ("Home", Application.loadedLevelName);
	}

	[Fact]
	public void TimerLabelTurnsYellowThenRedAndRecoverLetsATimedOutTimerCountAgain ()
	{
		StartStage ();
		UILabel label = Get<UILabel> ("TimerLabel");
		Assert.Equal (Color.white, label.color);
		Host.Run (30.5f);
		// 30.5 s into play 29.5 s remain, shown as "029:" and two digits, in yellow; at 51 s (9
		// left) the label is red, and at 61 s it reads "000:00".
		Assert.Matches ("^029:[0-9]{2}$", label.text);
		Assert.Equal (Color.yellow, label.color);
		Host.Run (20.5f);
		Assert.Equal (Color.red, label.color);
		Host.Run (10f);
		Assert.Equal ("000:00", label.text);
		// Recover(5) gives the timed-out timer 5 s, ends time-over and shows "005:00"; after R and
		// about a second it has counted down to near 4 and is still red.
		Timer.Recover (5);
		Assert.False (Timer.IsTimeOver ());
		Assert.Equal ("005:00", label.text);
		Do ("hold R 0.1", "wait 0.9");
		Assert.Equal (4f, Timer.restTime, 1);
		Assert.Equal (Color.red, label.color);
	}

	[Fact]
	public void MenuPausesEverythingUntilResumeAndOffersRetryAndHome ()
	{
		StartStage ();
		Do ("click MenuButton");
		// While the menu is open the timer holds and W does not move the player; after resume both
		// run again.
		float rest = Timer.restTime;
		Do ("hold W 1");
		Assert.Equal (rest, Timer.restTime);
		Assert.Equal (0f, PlayerPosition.y);
		Assert.False (Active ("MenuButton"));
		Do ("click ResumeButton", "hold W 0.5");
		Assert.False (Active ("ResumeButton"));
		Assert.Equal (1.92f, PlayerPosition.y, 2);
		Assert.True (Timer.restTime < rest);
		// Retry from the menu puts the player back at y 0, and Home from the menu loads Home.
		Do ("click MenuButton", "click RetryButton", "wait 0.5");
		Assert.Equal (0f, PlayerPosition.y);
		Host.Run (4f);
		Do ("click MenuButton", "click HomeButton", "wait 0.5");
		Assert.Equal ("Home", Application.loadedLevelName);
	}

	[Fact]
	public void ReachingTheGoalSavesProgressAndShowsTheResult ()
	{
		StartStage ();
		// Walking up to the goal stops play and triggers Clear; the result appears about 2 s later
		// with all three stars lit and one treasure counted.
		HoldUntil (KeyCode.W, () => !Game.IsPlaying ());
		Assert.Equal ("Clear", Get<Animator> ("Player").lastTrigger);
		Assert.False (Active ("NextButton"));
		Host.Run (2.1f);
		for (int i = 1; i <= 3; i++) {
			Assert.Equal ("star_2", Get<UISprite> ("ResultStarSprite" + i).spriteName);
		}
		Assert.Equal ("x1", Get<UILabel> ("TreasureLabel").text);
		Do ("send Player PlayFinishSE");
		Assert.True (Printed ("audio: one shot finish"));
		Do ("click NextButton", "wait 0.5");
		Assert.Equal ("Stage2", Application.loadedLevelName);
		// After the restart Home shows stage 2 unlocked, stage 1 with three stars and treasure 1
		// saved.
		Host.Reset ();
		Scenes.Register ();
		Load ("Home");
		Assert.Equal ("2", Find ("StageSelectButton", 2).GetComponentInChildren<UILabel> ().text);
		Assert.Equal ("stars_3", Find ("StarSprite").GetComponent<UISprite> ().spriteName);
		Assert.True (SaveDataManager.Instance.GetBool ("treasure", "1"));
	}

	[Fact]
	public void ClearSavesOnlyImprovements ()
	{
		// Saved values better than this clear (3 stars, last stage 5) are kept when clearing with
		// 1 star and no treasure, while the result still shows this run: one lit star and x0.
		StartStage ();
		SaveDataManager.Instance.SaveInt ("quest_star", "1", 3);
		SaveDataManager.Instance.SaveInt ("quest", "lastStageId", 5);
		Game.starNum = 1;
		Game.Clear ();
		Assert.Equal (3, SaveDataManager.Instance.GetInt ("quest_star", "1"));
		Assert.Equal (5, SaveDataManager.Instance.GetInt ("quest", "lastStageId"));
		Assert.False (SaveDataManager.Instance.GetBool ("treasure", "1"));
		Host.Run (2.1f);
		Assert.Equal ("star_2", Get<UISprite> ("ResultStarSprite1").spriteName);
		Assert.Equal ("star_1", Get<UISprite> ("ResultStarSprite2").spriteName);
		Assert.Equal ("x0", Get<UILabel> ("TreasureLabel").text);
	}

	[Fact]
	public void ObstaclesMoveOnlyWhilePlayingAndEmittersFireShots ()
	{
		Load ("Stage1");
		string[] names = { "SwingObstacle", "RotationObstacle", "RevolutionObstacle", "GoAndBackObstacle", "GoAndBack2Obstacle", "SuddenMoveObstacle" };
		// Obstacles hold still through the 3 s before play; 1.5 s after that, each obstacle's part
		// differs from every earlier part.
		string before = Snapshot (names);
		Host.Run (3f);
		Assert.Equal (before, Snapshot (names));
		Assert.False (Active ("Shot"));
		Host.Run (1.5f);
		foreach (string part in Snapshot (names).Split ('|')) {
			Assert.DoesNotContain (part, before.Split ('|'));
		}
		// Waits for the emitters' first shots: five appear, and half a second later only one is
		// left.
		while (!Active ("Shot(Clone)")) {
			Host.Frame ();
		}
		Assert.Equal (5, Host.Objects ().Count (go => go.name == "Shot(Clone)"));
		Assert.Equal ("MovingObstacle", Get<SpriteRenderer> ("Shot").sortingLayerName);
		Host.Run (0.5f);
		Assert.Equal (1, Host.Objects ().Count (go => go.name == "Shot(Clone)"));
		Assert.Equal ("Foreground", Get<SpriteRenderer> ("Leaf").sortingLayerName);
		Do ("click MenuButton", "wait 1");
		// A snapshot taken with the menu open must match one taken 1 s later.
		string paused = Snapshot (names);
		Host.Run (1f);
		Assert.Equal (paused, Snapshot (names));
	}

	static string Snapshot (string[] names)
	{
		// Joins each name with its position and rotation, so equal strings mean no listed obstacle
		// moved.
		return string.Join ("|", names.Select (name => name + Find (name).transform.position + Find (name).transform.rotation.eulerAngles));
	}

	[Fact]
	public void ObstaclesStayWithinTheirRangesAndKillOnTouch ()
	{
		StartStage ();
		float minX = 10f, maxX = -10f, minDegree = 360f, maxDegree = -360f;
		for (int i = 0; i < 300; i++) {
			Host.Frame ();
			float x = Find ("GoAndBackObstacle").transform.position.x;
			float z = Find ("SwingObstacle").transform.rotation.eulerAngles.z;
			// Euler z lies in 0 to 360, so angles over 180 are shifted down by 360, making a ±30
			// swing read -30 to 30 instead of 330 and 30.
			z = z > 180f ? z - 360f : z;
			// Starting from 10, Clamp(minX, -10, x) returns x whenever x is smaller, so minX keeps
			// the least x; the max line does the same with the bounds swapped, starting from -10.
			minX = Mathf.Clamp (minX, -10f, x);
			maxX = Mathf.Clamp (maxX, x, 10f);
			minDegree = Mathf.Clamp (minDegree, -360f, z);
			maxDegree = Mathf.Clamp (maxDegree, z, 360f);
		}
		// Over 300 frames GoAndBackObstacle covers x from 2 to 3 and SwingObstacle swings from -30
		// to 30 degrees.
		Assert.Equal (2f, minX, 2);
		Assert.Equal (3f, maxX, 2);
		Assert.Equal (-30f, minDegree, 1);
		Assert.Equal (30f, maxDegree, 1);
		// Going up to y 2 and then left kills the player at x about -1.6.
		HoldUntil (KeyCode.W, () => PlayerPosition.y >= 2f);
		HoldUntil (KeyCode.A, () => !Player.IsAlive ());
		Assert.Equal (-1.6f, PlayerPosition.x, 1);
	}
}
