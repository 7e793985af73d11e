/*
 * Runs one stage: it finds the camera, player, timer and clear animation in Awake, starts and
 * stops play by pausing the timer, player and forced scrolling together, and reacts to death, time
 * over, treasure and stars. Clear records stars, treasure and the unlocked stage, then activates
 * the clear animation. Dialog groups are found by tag while still active, hidden and cached for
 * later showing, and ticker text clears itself after its duration.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	private CameraFollow m_cameraFollow;
	private CameraForceScroll m_cameraForceScroll;
	private CameraShake m_cameraShake;
	private PlayerController m_playerController;
	private TimerController m_timerController;
	private bool m_isPlaying;
	private GameObject[] m_gameOverDialogItems;
	private GameObject[] m_menuDialogItems;
	private GameObject[] m_clearDialogItems;
	private ClearAnimationController m_clearAnimationController;
	/// <summary>
	/// Seconds since the ticker text was set; Update clears the label once this exceeds
	/// m_tickerDuration.
	/// </summary>
	private float m_tickerTime;
	private float m_tickerDuration = 2f;
	/// <summary>
	/// Scroll speeds saved by Stop and restored by Resume.
	/// </summary>
	private float m_scrollXOnResume;
	private float m_scrollYOnResume;
	private bool m_shouldNotShowPopupAd;
	private AudioSource m_audioSource;

	public UIButton menuButton;
	public int limitTime = 60;
	public int starNum;
	public UISprite starSprite1;
	public UISprite starSprite2;
	public UISprite starSprite3;
	public UILabel tickerLabel;
	public string stageId;
	public string nextStageId;
	public bool isTreasureFound;


	void Awake() {
		m_cameraFollow = FindObjectOfType<CameraFollow>();
		m_cameraForceScroll = FindObjectOfType<CameraForceScroll>();
		m_cameraShake = FindObjectOfType<CameraShake>();
		m_playerController = FindObjectOfType<PlayerController>();
		m_timerController = FindObjectOfType<TimerController>();
		m_clearAnimationController = FindObjectOfType<ClearAnimationController>();
		// Kept inactive so its Update, which starts the clear sequence, runs only after Clear
		// activates it.
		m_clearAnimationController.gameObject.SetActive(false);
		m_timerController.initialTime = limitTime;
		m_audioSource = GetComponent<AudioSource>();
	}

	// Use this for initialization
	void Start ()
	{
		m_isPlaying = false;
		menuButton.gameObject.SetActive(false);
		// Must run while the dialogs are still active: FindGameObjectsWithTag only returns active
		// objects, so this first call is what fills the cached arrays.
		HideGameOverDialog();
		HideMenuDialog();
		HideClearDialog();
	}

	void OnDisable()
	{
		Debug.Log("show icon ad");
	}

	private void StartGame() {
		Resume ();
		// Stages 1 to 3 show their how-to-play text as a ten-second ticker.
		if (stageId == "1") {
			ShowTutorial(stageId);
		}
		if (stageId == "2") {
			ShowTutorial(stageId);
		}
		if (stageId == "3") {
			ShowTutorial(stageId);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		m_tickerTime += Time.deltaTime;
		if (m_tickerTime > m_tickerDuration) {
			tickerLabel.text = string.Empty;
		}
	}

	public void OnPlayerDead()
	{
		Stop ();
		m_cameraShake.StartShake();
	}

	public void OnTimeOver()
	{
		m_playerController.Dead ();
	}

	public void OnTreasureFound()
	{
		isTreasureFound = true;
		ShowTicker (SingletonMonoBehaviour<LocalizationManager>.Instance.Localize("TickerTreasureFound"));
	}

	public void Stop()
	{
		m_isPlaying = false;
		m_timerController.Stop ();
		m_playerController.Stop();
		// The speeds are remembered, so Resume restarts them in their own direction.
		m_scrollXOnResume = m_cameraForceScroll.scrollX;
		m_scrollYOnResume = m_cameraForceScroll.scrollY;
		// With isResume true the speeds are zeroed but camera follow stays off, so Resume can
		// restart scrolling cleanly.
		StopAllForceScroll (true);
		menuButton.gameObject.SetActive (false);
	}

	public void Resume()
	{
		HideMenuDialog();
		m_isPlaying = true;
		m_timerController.Resume ();
		m_playerController.Resume();
		StartForceScroll (m_scrollXOnResume, m_scrollYOnResume, true);
		menuButton.gameObject.SetActive (true);
	}

	public void Clear()
	{
		Stop ();
		// Only a better star count overwrites the saved one.
		int currentStarNum = SingletonMonoBehaviour<SaveDataManager>.Instance.GetInt(Constant.SAVE_CATEGORY_QUEST_STAR, stageId);
		if (starNum > currentStarNum) { 
			SingletonMonoBehaviour<SaveDataManager>.Instance.SaveInt(Constant.SAVE_CATEGORY_QUEST_STAR, stageId, starNum);
		}
		bool currentTreasureFound =  SingletonMonoBehaviour<SaveDataManager>.Instance.GetBool(Constant.SAVE_CATEGORY_TREASURE, stageId);
		if (!currentTreasureFound && isTreasureFound) {
			SingletonMonoBehaviour<SaveDataManager>.Instance.SaveBool(Constant.SAVE_CATEGORY_TREASURE, stageId, true);
		}

		// lastStageId holds the highest unlocked stage; clearing raises it to nextStageId, which
		// the home screen uses to enable stage buttons.
		int lastStageId = SingletonMonoBehaviour<SaveDataManager>.Instance.GetInt(Constant.SAVE_CATEGORY_QUEST, "lastStageId");
		// int.Parse throws if nextStageId is not a whole number, and then the clear animation
		// below is not activated.
		int tmpNextStageId = int.Parse(nextStageId);
		if (tmpNextStageId > lastStageId) {
			SingletonMonoBehaviour<SaveDataManager>.Instance.SaveInt(Constant.SAVE_CATEGORY_QUEST, "lastStageId", tmpNextStageId);
		}
		// Activating it starts ClearAnimationController's Update, which plays the player's clear
		// animation and later calls back.
		m_clearAnimationController.gameObject.SetActive(true);
	}

	public void Next()
	{
		m_audioSource.PlayOneShot(m_audioSource.clip);
		Debug.Log ("go to next stage");
		SingletonMonoBehaviour<GameManager>.Instance.GoToQuest(nextStageId);
	}

	public bool IsPlaying()
	{
		return m_isPlaying;
	}

	public void StartForceScroll(float speedX, float speedY, bool isResume = false)
	{
		// Set only when an axis actually changes speed, so repeating the current speed shows no
		// ticker.
		bool isScrolled = false;
		// A zero speed leaves that axis alone; a negative one scrolls in reverse.
		if (speedX != 0f && m_cameraForceScroll.scrollX != speedX) {
			// Camera follow on this axis is switched off so it does not fight the forced scroll.
			m_cameraFollow.followX = false;
			m_cameraForceScroll.scrollX = speedX;
			isScrolled = true;
		}
		if (speedY != 0f && m_cameraForceScroll.scrollY != speedY) {
			m_cameraFollow.followY = false;
			m_cameraForceScroll.scrollY = speedY;
			isScrolled = true;
		}

		if (!isResume && isScrolled) {
			ShowTicker (SingletonMonoBehaviour<LocalizationManager>.Instance.Localize("TickerForceScrollStarted"));
		}

	}

	public void StopForceScroll(bool stopX, bool stopY, bool isResume = false)
	{
		if (stopX && m_cameraForceScroll.scrollX != 0f) {
			m_cameraForceScroll.scrollX = 0f;
			// Outside a pause, camera follow takes the axis back with smoothing 5.
			if (!isResume) {
				m_cameraFollow.followX = true;
				m_cameraFollow.xSmooth = 5f;
			}
		}
		if (stopY && m_cameraForceScroll.scrollY != 0f) {
			m_cameraForceScroll.scrollY = 0f;
			if (!isResume) {
				m_cameraFollow.followY = true;
				m_cameraFollow.ySmooth = 5f;
			}
		}
	}

	public void StartStandardForceScrollX(bool isResume = false)
	{
		StartForceScroll (0.02f, 0f, isResume);
	}

	public void StartStandardForceScrollY(bool isResume = false)
	{
		StartForceScroll (0f, 0.02f, isResume);
	}

	public void StartReverseForceScrollX(bool isResume = false)
	{
		StartForceScroll (-0.02f, 0f, isResume);
	}
	
	public void StartReverseForceScrollY(bool isResume = false)
	{
		StartForceScroll (0f, -0.02f, isResume);
	}

	public void StopForceScrollX(bool isResume = false)
	{
		StopForceScroll (true, false, isResume);
	}

	public void StopForceScrollY(bool isResume = false)
	{
		StopForceScroll (false, true, isResume);
	}

	public void StopAllForceScroll(bool isResume = false)
	{
		StopForceScroll (true, true, isResume);
	}

	public void ToggleForceScrollY()
	{
		// Uses the follow flag as the state: while the camera follows Y the toggle starts the
		// standard positive-Y scroll, otherwise it stops the Y scroll and restores following.
		if (m_cameraFollow.followY) {
			StartStandardForceScrollY (false);
		} else {
			StopForceScrollY(false);		
		}
	}

	public void RevivePlayer()
	{
		// Does nothing while the player is alive, so it cannot restart play in the middle of a
		// run.
		if (m_playerController.IsAlive()) {
			return;
		}
		m_playerController.Revive();
		// A run that ended by time over gets its timer reset, otherwise the player would revive
		// with no time left.
		if (m_timerController.IsTimeOver ()) {
			m_timerController.Reset();
		}
		Resume ();
	}

	public void OnGetStar()
	{
		// Stars stop at three.
		if (starNum >= 3) {
			return;
		}	
		starNum++;
		// The star just earned lights the matching HUD sprite, e.g. the second star sets
		// starSprite2 to star_2.
		switch (starNum) {
		case 1 :
			starSprite1.spriteName = "star_2";
			break;
		case 2 :
			starSprite2.spriteName = "star_2";
			break;
		case 3 :
			starSprite3.spriteName = "star_2";
			break;
		default :
			break;
		}
	}

	public void Retry()
	{
		m_audioSource.PlayOneShot(m_audioSource.clip);
		SingletonMonoBehaviour<GameManager>.Instance.LoadLevel(Application.loadedLevelName, 0.2f);
	}

	public void BackToHome()
	{
		m_audioSource.PlayOneShot(m_audioSource.clip);
		SingletonMonoBehaviour<GameManager>.Instance.GoHome();
	}

	public void Pause()
	{
		m_audioSource.PlayOneShot(m_audioSource.clip);
		Stop();
		ShowMenuDialog();
	}

	private void ShowGameOverDialog()
	{
		// The popup is skipped when no GameFeatManager instance exists.
		if( SingletonMonoBehaviour<GameFeatManager>.Instance ) {
			SingletonMonoBehaviour<GameFeatManager>.Instance.ShowPopup (gameObject);
		}
		// Invoke calls by method name, so this string must match InnerShowGameOverDialog; the
		// dialog appears half a second after the popup request.
		Invoke ("InnerShowGameOverDialog", 0.5f);
	}

	private void InnerShowGameOverDialog()
	{
		foreach (GameObject gameObject in m_gameOverDialogItems) {
			gameObject.SetActive (true);
		}
	}

	private void HideGameOverDialog()
	{
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag ("GameOverDialog");
		// When the items are already inactive the search finds nothing and this returns early,
		// keeping the array cached before.
		if (gameObjects.Length == 0) {
			return;
		}
		foreach (GameObject gameObject in gameObjects) {
			gameObject.SetActive (false);
		}
		m_gameOverDialogItems = gameObjects;
	}

	private void ShowMenuDialog()
	{
		foreach (GameObject gameObject in m_menuDialogItems) {
			gameObject.SetActive (true);
		}
	}
	
	private void HideMenuDialog()
	{
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag ("MenuDialog");
		if (gameObjects.Length == 0) {
			return;
		}
		foreach (GameObject gameObject in gameObjects) {
			gameObject.SetActive (false);
		}
		m_menuDialogItems = gameObjects;
	}

	private void ShowClearDialog()
	{
		foreach (GameObject gameObject in m_clearDialogItems) {
			// The treasure label shows x1 only when treasure was found in this run; otherwise it
			// keeps its scene text.
			if( gameObject.name == "TreasureLabel") {
				if( isTreasureFound )
				{
					var treasureLabel = gameObject.GetComponent<UILabel>();
					treasureLabel.text = "x1";
				}
			}
			// Result star k is lit when more than k - 1 stars were earned, e.g. starNum 2 lights
			// sprites 1 and 2.
			bool isStar = false;
			if( gameObject.name == "ResultStarSprite1") {
				if(starNum > 0 )
				isStar = true;
			}
			if( gameObject.name == "ResultStarSprite2") {
				if(starNum > 1)
				isStar = true;
			}
			if( gameObject.name == "ResultStarSprite3") {
				if(starNum > 2)
				isStar = true;
			}
			if( isStar)
			{
				var starSprite = gameObject.GetComponent<UISprite>();
				starSprite.spriteName = "star_2";
			}
			gameObject.SetActive (true);
		}
	}
	
	private void HideClearDialog()
	{
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag ("ClearDialog");
		if (gameObjects.Length == 0) {
			return;
		}
		foreach (GameObject gameObject in gameObjects) {
			gameObject.SetActive (false);
		}
		m_clearDialogItems = gameObjects;
	}

	private void ShowTicker(string text, float duration = 2f)
	{
		tickerLabel.text = text;
		// Restarting the timer gives the new text its full duration even if an older ticker was
		// still showing.
		m_tickerTime = 0f;
		m_tickerDuration = duration;

	}

	public void ShowTutorial(string stageId)
	{
		// Looks up the localized text under HowToPlay plus the stage id, e.g. HowToPlay2, and
		// keeps it up for ten seconds.
		string text = SingletonMonoBehaviour<LocalizationManager>.Instance.Localize("HowToPlay" + stageId);
		ShowTicker (text, 10f);
	}
}
