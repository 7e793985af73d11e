/*
 * Counts down on a label once a second and then fires a callback. The label starts at startNum,
 * drops by one each second and shows finishString in place of 0. One second later it sends the
 * callBack message to eventReceiver and destroys itself. For example, startNum 3 shows 3, 2, 1,
 * "Start!!", then calls back after about four seconds.
 */
using UnityEngine;

public class StartAnimationController : MonoBehaviour
{
	float m_Time = 0.0f;
	
	public UILabel label;
	public int startNum;
	public MonoBehaviour eventReceiver = null;
	public string callBack;
	public string finishString = "Start!!";

	void Start ()
	{
		label.text = "" + startNum;
	}
	
	void Update ()
	{
		bool hasFinished = Animate ();
		if (hasFinished) {
			OnAnimateFinished ();
		}
	}
	
	private bool Animate ()
	{
		m_Time += Time.deltaTime;
		
		if (m_Time > 1.0f) {
			// Resetting to 0 discards any time beyond one second.
			m_Time = 0;
			return true;
		}
		
		return false;
	}

	private void OnAnimateFinished ()
	{
		if (label.text == finishString) {
			Debug.Log ("finished");
			eventReceiver.SendMessage (callBack);
			Destroy (this.gameObject);
		} else {
			// The label must hold finishString or an integer, because anything else makes
			// int.Parse throw.
			int num = int.Parse (label.text) - 1;
			if (num == 0) {
				Debug.Log ("finished string");
				label.text = finishString;
			} else {
				Debug.Log ("count down");
				label.text = "" + num;
			}
		}
	}
}
