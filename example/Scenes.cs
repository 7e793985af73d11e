/*
 * Builds each scene of the game out of plain objects for the Host loop. Register fills Host.Scenes
 * with one builder per scene name, and Host.LoadScene later runs the chosen builder while building
 * is on, so Awake waits until every object exists and its fields are set. Each builder first calls
 * Managers, then adds controllers whose fields point at labels, buttons, bodies and prefabs made
 * by the small helpers. Objects handed to Host.MakePrefab leave the scene and serve only as
 * templates for Instantiate. Stage builds the same course for every numbered stage; only the ids
 * and the chest differ.
 */
using UnityEngine;

/// <summary>
/// The game's scenes as the engine would load them: each builder makes a scene's objects, sets their
/// fields and gives them prefabs and blank art.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		// Walls go on layer 8 and obstacles and shots on layer 9 in the builders below; these
		// calls give those two numbers their names.
		Host.SetLayerName (8, "Obstacles");
		Host.SetLayerName (9, "Moving Obstacles");
		Host.Scenes ["Title"] = Title;
		Host.Scenes ["Story"] = Story;
		Host.Scenes ["Credit"] = Credit;
		Host.Scenes ["Setting"] = Setting;
		Host.Scenes ["Home"] = Home;
		Host.Scenes ["Treasure"] = Treasure;
		for (int i = 1; i <= 30; i++) {
			// Each lambda needs its own copy, because a lambda that captured i itself would see
			// the loop's final value, 31, whenever the scene is loaded later.
			int stageId = i;
			// For example, Stage3 builds Stage ("3", "4", true), and from Stage6 on hasTreasure is
			// false.
			Host.Scenes ["Stage" + stageId] = () => Stage ("" + stageId, "" + (stageId + 1), stageId <= 5);
		}
		// Sample reuses the same course with the id S1, points on to stage 1 and has no chest.
		Host.Scenes ["Sample"] = () => Stage ("S1", "1", false);
	}

	static GameObject Make (string name, Transform parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject (name);
		// The parent is set before the position, so x and y are local to the parent, or world
		// coordinates when there is none.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y, 0f);
		return go;
	}

	static UILabel Label (string name, string text = "", Transform parent = null, float x = 0f, float y = 0f)
	{
		UILabel label = Make (name, parent, x, y).AddComponent<UILabel> ();
		label.text = text;
		return label;
	}

	static UISprite UISprite (string name, string spriteName, Transform parent = null)
	{
		UISprite sprite = Make (name, parent).AddComponent<UISprite> ();
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// A click, such as the OnClick sent by the program's click command, makes UIButtonMessage send
	/// functionName to target's whole object, so every behaviour there that has that method runs.
	/// </summary>
	static GameObject Button (string name, Component target, string functionName, Transform parent = null, float x = 0f, float y = 0f)
	{
		GameObject button = Make (name, parent, x, y);
		button.AddComponent<UIButton> ();
		UIButtonMessage message = button.AddComponent<UIButtonMessage> ();
		message.target = target.gameObject;
		message.functionName = functionName;
		return button;
	}

	/// <summary>
	/// A square of side size whose sprite and box share that size and which has no Rigidbody2D; the
	/// host only tests pairs where one side has a Rigidbody2D, so these bodies trigger only against
	/// the player or other rigid bodies.
	/// </summary>
	static GameObject Body (string name, float x, float y, float size = 1f, int layer = 0)
	{
		GameObject body = Make (name, null, x, y);
		body.layer = layer;
		body.AddComponent<SpriteRenderer> ().sprite = Host.MakeSprite (name, size, size);
		body.AddComponent<BoxCollider2D> ().size = new Vector2 (size, size);
		return body;
	}

	/// <summary>
	/// Every scene holds the managers; the duplicates destroy themselves when a scene loads.
	/// </summary>
	static void Managers ()
	{
		Make ("GameManager").AddComponent<GameManager> ();
		Make ("FadeManager").AddComponent<FadeManager> ();
		Make ("SaveDataManager").AddComponent<SaveDataManager> ();
		Make ("LocalizationManager").AddComponent<LocalizationManager> ();
		GameObject sound = Make ("SoundManager");
		sound.AddComponent<AudioSource> ().clip = Host.MakeClip ("bgm");
		sound.AddComponent<SoundManager> ();
		Make ("Utility").AddComponent<Utility> ();
		// The ad SDK sends its callbacks to the object of this name.
		Make ("Main Camera").AddComponent<GameFeatManager> ();
	}

	static GameObject Player (float x, float y)
	{
		GameObject player = Body ("Player", x, y, 1f);
		player.tag = "Player";
		// The box is 0.8 against the 1-wide sprite, so against a 1×1 body the host's overlap test
		// needs the centres closer than (0.8 + 1) / 2 = 0.9 on both axes.
		player.GetComponent<BoxCollider2D> ().size = new Vector2 (0.8f, 0.8f);
		// The Rigidbody2D makes the player the moving side of each overlap test, and the host
		// moves it by its velocity each frame.
		player.AddComponent<Rigidbody2D> ().gravityScale = 0f;
		player.AddComponent<Animator> ();
		player.AddComponent<AudioSource> ();
		PlayerController controller = player.AddComponent<PlayerController> ();
		controller.m_finishAudioClip = Host.MakeClip ("finish");
		controller.m_crashAudioClip = Host.MakeClip ("crash");
		return player;
	}

	static void Title ()
	{
		Managers ();
		GameObject titleSprite = Make ("Title", null, 0f, 2f);
		titleSprite.AddComponent<SpriteRenderer> ().sprite = Host.MakeSprite ("title_ja");
		TitleController title = Make ("TitleController").AddComponent<TitleController> ();
		title.title = titleSprite;
		title.englishTitleSprite = Host.MakeSprite ("title_en");
		GameObject root = Make ("UIRoot");
		// UIRootScale may raise this in Start: on a 640 × 1136 screen the fitting height is 640 ×
		// 1136 / 640 = 1136, which wins over 960; on the default 640 × 960 it stays 960.
		root.AddComponent<UIRoot> ().manualHeight = 960;
		root.AddComponent<UIRootScale> ();
		Button ("StartButton", title, "GoHome", root.transform, 0f, -0.2f);
		Button ("CreditButton", title, "GoToCredit", root.transform, 0f, -0.4f);
		Button ("OfferWallButton", title, "ShowOfferWall", root.transform, -0.5f, -0.6f);
		Button ("PopupButton", title, "ShowPopup", root.transform, 0f, -0.6f);
		Button ("ExitButton", title, "ShowExitPopup", root.transform, 0f, -0.8f).AddComponent<UIAutoOffsetY> ();
	}

	static void Story ()
	{
		Managers ();
		StoryController story = Make ("StoryController").AddComponent<StoryController> ();
		Button ("HomeButton", story, "GoHome");
	}

	static void Credit ()
	{
		Managers ();
		CreditController credit = Make ("CreditController").AddComponent<CreditController> ();
		Button ("TitleButton", credit, "GoToTitle");
	}

	static void Setting ()
	{
		Managers ();
		Button ("HomeButton", GameManager.Instance, "GoHome");
	}

	static void Home ()
	{
		Managers ();
		// The Main Camera object made by Managers has no Camera component, so this object is the
		// one Camera.main finds through the MainCamera tag.
		Make ("Camera", null, 0f, 0f).AddComponent<Camera> ().tag = "MainCamera";
		HomeController home = Make ("HomeController").AddComponent<HomeController> ();
		home.maxStageId = 30;
		Make ("LayoutHelper").AddComponent<LayoutHelper> ();
		home.UIPanel = Make ("UIPanel");
		home.UIPanel.AddComponent<UIPanel> ();
		home.pageLabel = Label ("PageLabel");
		home.nextPageButton = Button ("NextPageButton", home, "ShowNextPage");
		home.previousPageButton = Button ("PreviousPageButton", home, "ShowPreviousPage");
		home.toBeUpdatedLabel = Label ("ToBeUpdatedLabel", "To be updated").gameObject;
		home.toBeUpdatedLabel.SetActive (false);
		// The stage button is built like any scene object, with a title label and a star sprite as
		// children, then taken out of the scene by MakePrefab below.
		GameObject stageButton = Button ("StageSelectButton", home, "onStageSelected");
		stageButton.AddComponent<StageSelectButtonController> ();
		Label ("TitleLabel", "", stageButton.transform);
		UISprite ("StarSprite", "stars_0", stageButton.transform);
		// Copies of this prefab keep target pointing at home, since home lies outside the copied
		// tree, while references inside the tree move to the copies.
		home.stageSelectButtonPrefab = Host.MakePrefab (stageButton);
		Player (0f, -3f);
		Make ("TouchMove").AddComponent<TouchMove> ();
		Button ("TreasureButton", home, "GoToTreasure");
		Button ("SettingButton", home, "GoToSetting");
		Button ("TitleButton", home, "GoToTitle");
		Button ("StoryButton", home, "GoToStory");
	}

	static void Treasure ()
	{
		Managers ();
		TreasureController treasure = Make ("TreasureController").AddComponent<TreasureController> ();
		treasure.maxTreasureNum = 5;
		GameObject panel = Make ("TreasurePanel", null, 0f, 0.5f);
		panel.AddComponent<UIPanel> ().clipRange = new Vector4 (0f, 0f, 600f, 700f);
		treasure.treasureDetailGrid = Make ("TreasureGrid", panel.transform);
		// UIGrid.Reposition stacks the active children at local y 0, -0.3, -0.6 and so on, in
		// child order.
		treasure.treasureDetailGrid.AddComponent<UIGrid> ().cellHeight = 0.3f;
		GameObject detail = Make ("TreasureDetail");
		detail.AddComponent<TreasureDetailController> ();
		UISprite ("Background", "frame", detail.transform);
		Label ("TitleLabel", "", detail.transform, 0f, 0.05f);
		Label ("DetailLabel", "", detail.transform, 0f, -0.05f);
		treasure.treasureDetailPrefab = Host.MakePrefab (detail);
		treasure.treasureNumLabel = Label ("TreasureNumLabel");
		Button ("HomeButton", treasure, "GoHome");
	}

	/// <summary>
	/// Holding W from the start takes the three stars and the chest, passes the scroll starter and
	/// the stopper and reaches the goal; the obstacles and the reverse starter stay off that line.
	/// </summary>
	static void Stage (string stageId, string nextStageId, bool hasTreasure)
	{
		Managers ();
		GameObject controller = Make ("GameController");
		controller.AddComponent<AudioSource> ().clip = Host.MakeClip ("button");
		GameController game = controller.AddComponent<GameController> ();
		game.stageId = stageId;
		game.nextStageId = nextStageId;
		game.limitTime = 60;
		game.starSprite1 = UISprite ("StarSprite1", "star_1");
		game.starSprite2 = UISprite ("StarSprite2", "star_1");
		game.starSprite3 = UISprite ("StarSprite3", "star_1");
		game.tickerLabel = Label ("TickerLabel");
		game.menuButton = Button ("MenuButton", game, "Pause").GetComponent<UIButton> ();

		// CameraFollow looks up the Player tag in Awake, which the host calls only after the whole
		// builder has run, so it does not matter where the player comes in this list.
		Player (0f, 0f);
		GameObject camera = Make ("Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3 (0f, 0f, -10f);
		camera.AddComponent<Camera> ();
		camera.AddComponent<CameraFollow> ();
		camera.AddComponent<CameraForceScroll> ().scrollY = 0f;
		CameraShake shake = camera.AddComponent<CameraShake> ();
		shake.eventReceiver = game;
		shake.callBack = "ShowGameOverDialog";
		Make ("TouchMove").AddComponent<TouchMove> ();
		TimerController timer = Make ("TimerController").AddComponent<TimerController> ();
		timer.timerLabel = Label ("TimerLabel");
		StartAnimationController start = Make ("StartLabel").AddComponent<StartAnimationController> ();
		start.label = start.gameObject.AddComponent<UILabel> ();
		start.startNum = 3;
		start.eventReceiver = game;
		start.callBack = "StartGame";
		ClearAnimationController clear = Make ("ClearAnimation").AddComponent<ClearAnimationController> ();
		clear.eventReceiver = game;
		clear.callBack = "ShowClearDialog";

		// The three dialogs are built together and told apart by tag. Their names repeat, so the
		// command click HomeButton n counts the active HomeButtons in creation order: with all
		// three active, HomeButton 2 is the game-over one.
		Button ("ResumeButton", game, "Resume").tag = "MenuDialog";
		Button ("RetryButton", game, "Retry").tag = "MenuDialog";
		Button ("HomeButton", game, "BackToHome").tag = "MenuDialog";
		Label ("GameOverLabel", "Game Over").tag = "GameOverDialog";
		Button ("RetryButton", game, "Retry").tag = "GameOverDialog";
		Button ("HomeButton", game, "BackToHome").tag = "GameOverDialog";
		for (int i = 1; i <= 3; i++) {
			UISprite ("ResultStarSprite" + i, "star_1").tag = "ClearDialog";
		}
		Label ("TreasureLabel", "x0").tag = "ClearDialog";
		Button ("NextButton", game, "Next").tag = "ClearDialog";
		Button ("HomeButton", game, "BackToHome").tag = "ClearDialog";

		for (int i = 1; i <= 3; i++) {
			// The stars sit on the centre line at y 3, 6 and 9.
			Body ("Star", 0f, 3f * i).AddComponent<StarController> ();
		}
		if (hasTreasure) {
			GameObject chest = Make ("TreasureChest", null, 0f, 12f);
			// The chest's collider is on the parent, the only box the host tests, while its sprite
			// and Animator sit on the ChestSprite child.
			chest.AddComponent<BoxCollider2D> ();
			chest.AddComponent<TreasureChestController> ();
			GameObject chestSprite = Make ("ChestSprite", chest.transform);
			chestSprite.AddComponent<SpriteRenderer> ().sprite = Host.MakeSprite ("chest");
			chestSprite.AddComponent<Animator> ();
		}
		Body ("ScrollStarter", 0f, 14f).AddComponent<ScrollStarterController> ().directionY = 1;
		Body ("ScrollStopper", 0f, 16.5f).AddComponent<ScrollStarterController> ().isStopper = true;
		// The reverse starter lies 2.5 to the side; with the player's 0.8 box and this 1-wide body
		// an overlap needs a gap under 0.9, so a player kept at x 0 never touches it.
		Body ("ReverseScrollStarter", 2.5f, 15.5f).AddComponent<ScrollStarterController> ().directionY = -1;
		Body ("Goal", 0f, 20f).AddComponent<GoalController> ();

		Obstacles ();
		Walls ();
		GameObject decoration = Make ("Decoration", null, -3f, 18f);
		decoration.AddComponent<ModSortingLayer> ().layerName = "Foreground";
		Make ("Leaf", decoration.transform).AddComponent<SpriteRenderer> ().sprite = Host.MakeSprite ("leaf");
	}

	static void Obstacles ()
	{
		SwingMotion swing = Body ("SwingObstacle", -2.5f, 2f, 1f, 9).AddComponent<SwingMotion> ();
		swing.minDegree = -30f;
		swing.maxDegree = 30f;
		swing.cycleTime = 2f;
		Body ("RotationObstacle", 2.5f, 4f, 1f, 9).AddComponent<RotationMotion> ().speedDegree = 2f;
		RevolutionMotion revolution = Body ("RevolutionObstacle", -2.5f, 7f, 1f, 9).AddComponent<RevolutionMotion> ();
		revolution.radius = 0.5f;
		revolution.speedDegree = 2f;
		GoAndBackMotion goAndBack = Body ("GoAndBackObstacle", 2.5f, 10f, 1f, 9).AddComponent<GoAndBackMotion> ();
		goAndBack.speedX = 0.02f;
		goAndBack.maxDistanceX = 0.5f;
		GoAndBackMotion2 goAndBack2 = Body ("GoAndBack2Obstacle", -2.5f, 11f, 1f, 9).AddComponent<GoAndBackMotion2> ();
		goAndBack2.duration = 2f;
		goAndBack2.maxDistance = 0.5f;
		SuddenMoveMotion sudden = Body ("SuddenMoveObstacle", 2.5f, 13f, 1f, 9).AddComponent<SuddenMoveMotion> ();
		sudden.moveDistance = 0.5f;
		sudden.moveDuration = 0.5f;
		sudden.stopDuration = 1f;

		// The shot body becomes a template before the emitters get it, so only the copies they
		// make enter the scene.
		GameObject shot = Host.MakePrefab (Body ("Shot", 0f, 0f, 0.3f, 9));
		EmitterMotion emitter = Body ("Emitter", 3f, 5.5f, 1f, 9).AddComponent<EmitterMotion> ();
		emitter.emission = shot;
		emitter.emissionInterval = 1f;
		emitter.speed = 0.05f;
		emitter.duration = 2f;
		RadialEmitterMotion radial = Body ("RadialEmitter", -3f, 9f, 1f, 9).AddComponent<RadialEmitterMotion> ();
		radial.emission = shot;
		radial.emissionInterval = 1f;
		radial.speed = 0.05f;
		radial.duration = 0.4f;
		radial.emitPointNum = 4;
	}

	/// <summary>
	/// The walls around the course and one piece of scenery for each other layout, all rebuilt on
	/// the first frame because resetLayout is ticked.
	/// </summary>
	static void Walls ()
	{
		// One 0.6-wide wall body on layer 8 serves as every prefab of every layout below; as a
		// template it is never in the scene itself.
		GameObject wall = Host.MakePrefab (Body ("Wall", 0f, 0f, 0.6f, 8));
		OuterBoxLayout outer = Make ("OuterWalls", null, 0f, 9f).AddComponent<OuterBoxLayout> ();
		outer.gameObject.layer = 8;
		outer.width = 9f;
		outer.height = 26f;
		outer.topPrefab = outer.bottomPrefab = outer.leftPrefab = outer.rightPrefab = wall;
		outer.cornerTopLeftPrefab = outer.cornerTopRightPrefab = outer.cornerBottomLeftPrefab = outer.cornerBottomRightPrefab = wall;
		outer.resetLayout = true;

		// The other layouts stand 10 apart from x 20 to 60, to the side of the course, whose
		// bodies all lie between x -3 and 3.
		BoxLayout box = Make ("BoxWalls", null, 20f, 0f).AddComponent<BoxLayout> ();
		box.topPrefab = box.bottomPrefab = box.leftPrefab = box.rightPrefab = box.cornerPrefab = wall;
		box.resetLayout = true;
		BarLayout bar = Make ("BarWall", null, 30f, 0f).AddComponent<BarLayout> ();
		bar.topPrefab = bar.middlePrefab = bar.bottomPrefab = bar.centerPrefab = wall;
		bar.centerPrefabNum = 2;
		bar.resetLayout = true;
		CircleLayout circle = Make ("CircleWall", null, 40f, 0f).AddComponent<CircleLayout> ();
		circle.prefab = wall;
		circle.resetLayout = true;
		CurveLayout curve = Make ("CurveWalls", null, 50f, 0f).AddComponent<CurveLayout> ();
		curve.leftPrefab = curve.rightPrefab = wall;
		curve.resetLayout = true;
		StraightPathLayout path = Make ("PathWalls", null, 60f, 0f).AddComponent<StraightPathLayout> ();
		path.leftPrefab = path.rightPrefab = wall;
		path.resetLayout = true;
	}
}
