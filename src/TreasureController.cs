/*
 * Builds the treasure list screen from localized data. For each of maxTreasureNum entries it reads
 * the saved collected flag, creates a detail row and adds it to the grid. Japanese gets title and
 * detail; other languages get title-only rows and a compacted layout. Finally it shows the
 * collected count.
 */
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

	void ShowTreasures() {
		List<object> treasures = GetTreasures ();

		bool isTextVisible = (LocalizationManager.Instance.Lang () == "ja");

		int num = 0;
		// Uses maxTreasureNum, not the list size, so the localized list must hold at least that
		// many entries.
		for (int i = 0; i < maxTreasureNum; i++) {
			// Each entry must be a dictionary with string "id", "title" and "detail" values.
			Dictionary<string, object> treasure = (Dictionary<string, object>)treasures [i];

			bool isCollected = SaveDataManager.Instance.GetBool (Constant.SAVE_CATEGORY_TREASURE, (string)treasure ["id"]);
			if (isCollected) {
				num++;
			}

			GameObject detailObject = (GameObject)Instantiate (treasureDetailPrefab);
			TreasureDetailController detail = detailObject.GetComponentInChildren<TreasureDetailController> ();
			// The collected flag is passed as the row's visibility flag, so uncollected treasures
			// show "???".
			if (isTextVisible) {
				detail.SetDetail ((string)treasure ["id"], (string)treasure ["title"], (string)treasure ["detail"], isCollected);
			} else {
				detail.SetDetailLess ((string)treasure ["id"], (string)treasure ["title"], isCollected);
			}

			detailObject.transform.parent = treasureDetailGrid.transform;
		}

		UIGrid grid = treasureDetailGrid.GetComponentInChildren<UIGrid> ();
		// Title-only rows are shorter, so cells shrink, the grid parent moves up 0.13 and the clip
		// range y drops by 36.
		if (!isTextVisible) {
			grid.cellHeight = 0.17f;

			GameObject treasureGridParent = treasureDetailGrid.transform.parent.gameObject;
			treasureGridParent.transform.position = new Vector3 (
				treasureGridParent.transform.position.x, 
				treasureGridParent.transform.position.y + 0.13f,
				treasureGridParent.transform.position.z);

			UIPanel treasurePanel = treasureGridParent.GetComponent<UIPanel> ();
			treasurePanel.clipRange = new Vector4 (
				treasurePanel.clipRange.x,
				treasurePanel.clipRange.y - 36f,
				treasurePanel.clipRange.z,
				treasurePanel.clipRange.w);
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
		// Example: 5 of 40 collected gives "005/040".
		treasureNumLabel.text = string.Format ("{0:D3}/{1:D3}", treasureNum, maxTreasureNum);
	}

	public void GoHome() {
		GameManager.Instance.GoHome ();
	}
}
