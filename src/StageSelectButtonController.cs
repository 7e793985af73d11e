/*
 * Stage-select button. On Awake it finds its child title label and star sprite, and SetDetail then
 * fills them from stage data. Locked stages show a gray "?", unlocked ones show their id in white,
 * and the star sprite is chosen by name from the star count.
 */
using UnityEngine;

public class StageSelectButtonController : MonoBehaviour
{
	public int stageId;
	public bool canVisit;
	public int starNum;
	public bool isTreasureFound;
	public int rank;

	private UILabel m_titleLabel;
	private UISprite m_starSprite;

	void Awake ()
	{
		// If several children share a name, the last one found wins. SetDetail needs both fields
		// to have been found here.
		UILabel[] labels = GetComponentsInChildren<UILabel> ();
		foreach (var label in labels) {
			if (label.name == "TitleLabel") {
				m_titleLabel = label;
			}
		}

		UISprite[] sprites = GetComponentsInChildren<UISprite> ();
		foreach (var sprite in sprites) {
			if (sprite.name == "StarSprite") {
				m_starSprite = sprite;
			}	
		}

	}
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetDetail (int stageId, bool isActive, bool canVisit, int starNum, bool isTreasureFound, int rank = 0)
	{
		this.stageId = stageId;

		this.gameObject.SetActive (isActive);

		this.canVisit = canVisit;
		if (canVisit) {
			m_titleLabel.text = "" + stageId;
			m_titleLabel.color = Color.white;
		} else {
			m_titleLabel.text = "?";
			m_titleLabel.color = Color.gray;
		}

		this.starNum = starNum;
		// Example: a starNum of 2 selects the sprite named "stars_2".
		string starSpriteName = "stars_" + starNum;
		m_starSprite.spriteName = starSpriteName;

		// isTreasureFound and rank are only stored on the button.
		this.isTreasureFound = isTreasureFound;

		this.rank = rank;
	}
}
