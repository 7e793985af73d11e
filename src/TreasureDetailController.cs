/*
 * One treasure row. Awake finds the title and detail labels by child name. SetDetail fills both
 * labels. SetDetailLess fills only the title, hides the detail label, and shrinks the row.
 */
using UnityEngine;

public class TreasureDetailController : MonoBehaviour {

	private UILabel m_titleLabel;
	private UILabel m_detailLabel;

	/// <summary>
	/// The prefab must have children named exactly TitleLabel and DetailLabel; labels with other
	/// names are ignored.
	/// </summary>
	void Awake () {
		UILabel[] labels = GetComponentsInChildren<UILabel> ();
		foreach (UILabel label in labels) {
			if (label.name == "TitleLabel") {
				m_titleLabel = label;
			} else if (label.name == "DetailLabel") {
				m_detailLabel = label;
			} else {
			}
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetDetail(string id, string title, string detail, bool isTextVisible) {
		// Example: id "7" and title "Ring" give "No7: Ring", or "No7: ???" when the flag is false.
		string header = "No" + id + ": ";
		string titleText = isTextVisible ? header + title : header + "???";
		string detailText = isTextVisible ? detail : string.Empty;

		m_titleLabel.text = titleText;
		m_detailLabel.text = detailText;
	}

	public void SetDetailLess(string id, string title, bool isTextVisible) {
		string header = "No" + id + ": ";
		string titleText = isTextVisible ? header + title : header + "???";

		m_titleLabel.text = titleText;

		m_detailLabel.gameObject.SetActive (false);

		// Sets the world y, not the local y, of the title to 0.02.
		m_titleLabel.gameObject.transform.position = new Vector3 (
			m_titleLabel.gameObject.transform.position.x,
			0.02f,
			m_titleLabel.gameObject.transform.position.z);

		UISprite sprite = GetComponentInChildren<UISprite> ();
		sprite.transform.localScale = new Vector3 (
			sprite.transform.localScale.x,
			30f,
			sprite.transform.localScale.z);
	}
}
