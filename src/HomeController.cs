/*
 * Builds the stage-select screen: Start creates one page of stage buttons, lays them out and marks
 * each as shown, enabled or starred from save data, and ShowPage reuses the same buttons for other
 * pages. Picking a stage plays the player's clear animation, and Update waits two seconds before
 * StartQuest asks GameManager to load it.
 */
using UnityEngine;

public class HomeController : MonoBehaviour {
	public GameObject stageSelectButtonPrefab;
	public UILabel pageLabel;
	public GameObject UIPanel;
	public GameObject nextPageButton;
	public GameObject previousPageButton;
	public GameObject toBeUpdatedLabel;

	private PlayerController m_playerController;
	private LayoutHelper m_layoutHelper;
	/// <summary>
	/// Pages are numbered from 1.
	/// </summary>
	private int m_currentPage = 1;
	public int buttonsPerPage = 25;
	public int maxStageId;
	private GameObject[] m_stageSelectButtons;
	private string m_stageId;
	private bool m_isStartingQuest;
	private float m_time;

	void Awake()
	{
		m_playerController = FindObjectOfType<PlayerController>();
		m_layoutHelper = FindObjectOfType<LayoutHelper>();
		if (SingletonMonoBehaviour<GameFeatManager>.Instance) {
		}
	}

	void OnDisable()
	{
	}

	// Use this for initialization
	void Start ()
	{
		if (SingletonMonoBehaviour<GameFeatManager>.Instance) {
			SingletonMonoBehaviour<GameFeatManager>.Instance.visibleIconAd();
		}
		GameObject[] stageSelectButtons = new GameObject[25];
		int lastCompletedStageId = SingletonMonoBehaviour<SaveDataManager>.Instance.GetInt(Constant.SAVE_CATEGORY_QUEST, "lastStageId");
		// A value of 0 is raised to 1 so stage 1 is always enabled.
		if (lastCompletedStageId == 0) {
			lastCompletedStageId = 1;
		}

		for (int i = 0; i < buttonsPerPage; i++) {
			int stageId = i + 1;
			GameObject stageSelectButton = (GameObject) Instantiate(stageSelectButtonPrefab);
			stageSelectButton.transform.parent = UIPanel.transform;
			stageSelectButton.transform.localScale = Vector3.one;
			// Buttons past maxStageId are created but hidden so later pages can reuse them.
			stageSelectButton.SetActive(stageId <= maxStageId);

			// Stages up to lastStageId are unlocked; GameController.Clear raises that value to the
			// next stage on clearing.
			bool enabled = stageId <= lastCompletedStageId;
			var uiButton = stageSelectButton.GetComponent<UIButton>();
			uiButton.isEnabled = enabled;
			int starNum = SingletonMonoBehaviour<SaveDataManager>.Instance.GetInt(Constant.SAVE_CATEGORY_QUEST_STAR, "" + stageId);
			StageSelectButtonController stageSelectButtonController = stageSelectButton.GetComponentInChildren<StageSelectButtonController>();
			stageSelectButtonController.SetDetail(stageId, true, enabled, starNum, false, 0);

			UIButtonMessage buttonMessage = stageSelectButton.GetComponentInChildren<UIButtonMessage>();
			// Points the button's message at this object so presses are sent to this controller.
			buttonMessage.target = gameObject;

			stageSelectButtons[i] = stageSelectButton;
		}
		m_stageSelectButtons = stageSelectButtons;
		m_layoutHelper.TableLayoutObjects(stageSelectButtons, 5, 5, new Vector2(0f, 40f), 60f, 60f);
		updatePaginationButtons ();
	}

	private void updatePaginationButtons() {
		nextPageButton.SetActive (CanShowNextPage());
		previousPageButton.SetActive (CanShowPreviousPage());
		pageLabel.text = "" + m_currentPage;
	}

	private bool CanShowNextPage() {
		int currentFirstIndex = (m_currentPage - 1) * buttonsPerPage;
		// True while the current page's first slot is below maxStageId, so a page ending exactly
		// on the last stage still offers one more page, e.g. 25 stages at 25 per page show Next on
		// page 1 but not on page 2.
		return currentFirstIndex < maxStageId;
	}

	private void ShowNextPage() {
		if (! CanShowNextPage()) {
			return;
		}
		ShowPage(++m_currentPage);
	}
	
	private bool CanShowPreviousPage() {
		return m_currentPage > 1;
	}

	private void ShowPreviousPage() {
		if (! CanShowPreviousPage()) {
			return;
		}
		ShowPage(--m_currentPage);
	}

	private void ShowPage(int page) {
		int lastCompletedStageId = SingletonMonoBehaviour<SaveDataManager>.Instance.GetInt(Constant.SAVE_CATEGORY_QUEST, "lastStageId");
		if (lastCompletedStageId == 0) {
			lastCompletedStageId = 1;
		}

		// maxPage counts the pages holding stages plus one empty page, e.g. 30 stages at 25 per
		// page give 2 + 1 = 3.
		int maxPage = maxStageId / buttonsPerPage;
		if ((maxStageId % buttonsPerPage) > 0) {
			maxPage++;
		}
		maxPage++;

		// Clamps the requested page into 1 to maxPage.
		int newPage = page < 1 ? 1 : (page < maxPage) ? page : maxPage;
		int visibleButtonCount = 0;

		for (int i = 0; i < buttonsPerPage; i++) {
			GameObject stageSelectButton = m_stageSelectButtons[i];
			int stageId = ((newPage - 1) * buttonsPerPage) + i + 1;
			if (stageId > maxStageId) {
				stageSelectButton.SetActive(false);
				continue;
			}
			stageSelectButton.SetActive(true);

			bool enabled = stageId <= lastCompletedStageId;
			var uiButton = stageSelectButton.GetComponent<UIButton>();
			uiButton.isEnabled = enabled;
			int starNum = SingletonMonoBehaviour<SaveDataManager>.Instance.GetInt(Constant.SAVE_CATEGORY_QUEST_STAR, "" + stageId);
			StageSelectButtonController stageSelectButtonController = stageSelectButton.GetComponentInChildren<StageSelectButtonController>();
			stageSelectButtonController.SetDetail(stageId, true, enabled, starNum, false, 0);
			visibleButtonCount++;
		}
		updatePaginationButtons ();
		// A page with no stages, such as that trailing page, shows the label instead of buttons.
		toBeUpdatedLabel.SetActive (visibleButtonCount == 0);
	}

	// Update is called once per frame
	void Update ()
	{
		if (m_isStartingQuest) {
			m_time += Time.deltaTime;
			// The quest loads two seconds after selection, while the player's clear animation from
			// onStageSelected plays.
			if (m_time > 2) {
				m_time = 0f;
				m_isStartingQuest = false;
				StartQuest(m_stageId);
			}
		}
	}

	public void onStageSelected(GameObject button)
	{
		StageSelectButtonController stageSelectButtonController = button.GetComponentInChildren<StageSelectButtonController>();
		Debug.Log("stage selected: " + stageSelectButtonController.stageId);
		// Kept as a string because StartQuest and GameManager take string ids.
		m_stageId = stageSelectButtonController.stageId + "";
		m_playerController.Clear();
		m_isStartingQuest = true;
	}

	public void StartQuest(string stageId)
	{
		if (SingletonMonoBehaviour<GameFeatManager>.Instance) {
			SingletonMonoBehaviour<GameFeatManager>.Instance.invisibleIconAd();
		}
		GameManager gameManager = SingletonMonoBehaviour<GameManager>.Instance;
		// Stage S1 goes to the sample quest; every other id goes to the normal quest route.
		if (stageId == "S1") {
			gameManager.GoToSampleQuest(stageId);
		} else {
			gameManager.GoToQuest(stageId);
		}
	}

	public void GoToTreasure()
	{
		SingletonMonoBehaviour<GameManager>.Instance.GoToTreasure();
	}

	public void GoToSetting()
	{
		SingletonMonoBehaviour<GameManager>.Instance.GoToSetting();
	}

	public void GoToTitle()
	{
		SingletonMonoBehaviour<GameManager>.Instance.GoToTitle();
	}

	public void GoToStory()
	{
		SingletonMonoBehaviour<GameManager>.Instance.GoToStory();
	}
} 
