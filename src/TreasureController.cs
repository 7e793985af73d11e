using UnityEngine;
using System.Collections.Generic;

public class TreasureController : MonoBehaviour {

	public GameObject treasureDetailGrid;
	public GameObject treasureDetailPrefab;
	public UILabel treasureNumLabel;

	public int maxTreasureNum;

	// Use this for initialization
	void Start () {
		ShowTreasures ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// The localized list must hold at least maxTreasureNum dictionaries, each with string id,
	/// title and detail, or this throws.
	/// </summary>
	void ShowTreasures() {
		List<object> treasures = GetTreasures ();

		// Only Japanese shows detail text. Every other language gets compact, title-only rows.
		bool isTextVisible = (LocalizationManager.Instance.Lang () == "ja");

		int num = 0;
		for (int i = 0; i < maxTreasureNum; i++) {
			object story = treasures [i];
			Dictionary<string, object> dictStory = (Dictionary<string, object>)story;

			bool isCollected = SaveDataManager.Instance.GetBool (Constant.SAVE_CATEGORY_TREASURE, (string)dictStory ["id"]);
			if (isCollected) {
				num++;
			}

			GameObject detailObject = (GameObject)Instantiate (treasureDetailPrefab);
			TreasureDetailController detail = detailObject.GetComponentInChildren<TreasureDetailController> ();
			// The collected flag goes in as the visibility flag, so uncollected rows read "???".
			if (isTextVisible) {
				detail.SetDetail ((string)dictStory ["id"], (string)dictStory ["title"], (string)dictStory ["detail"], isCollected);
			} else {
				detail.SetDetailLess ((string)dictStory ["id"], (string)dictStory ["title"], isCollected);
			}

			// Rows are parented before Reposition so the grid lays them all out.
			detailObject.transform.parent = treasureDetailGrid.transform;
		}

		UIGrid grid = treasureDetailGrid.GetComponentInChildren<UIGrid> ();
		if (!isTextVisible) {
			// The compact rows need shorter cells. The parent moves up 0.13 and the clip window
			// shifts 36 to match.
			grid.cellHeight = 0.17f;

			GameObject trashureGridParent = treasureDetailGrid.transform.parent.gameObject;
			trashureGridParent.transform.position = new Vector3 (
				trashureGridParent.transform.position.x, 
				trashureGridParent.transform.position.y + 0.13f,
				trashureGridParent.transform.position.z);

			UIPanel trashurePanel = trashureGridParent.GetComponent<UIPanel> ();
			trashurePanel.clipRange = new Vector4 (
				trashurePanel.clipRange.x,
				trashurePanel.clipRange.y - 36f,
				trashurePanel.clipRange.z,
				trashurePanel.clipRange.w);
		}
		grid.Reposition ();

		ShowTreasureNum (num);
	}

	List<object> GetTreasures()
	{
		List<object> treasures = (List<object>)LocalizationManager.Instance.LocalizeData ("treasures");
		return treasures;
	}

	void ShowTreasureNum (int treasureNum) {
		// D3 pads with zeros. For example, 7 of 50 shows as "007/050".
		treasureNumLabel.text = string.Format ("{0:D3}/{1:D3}", treasureNum, maxTreasureNum);
	}

	public void GoHome() {
		GameManager.Instance.GoHome ();
	}
}
