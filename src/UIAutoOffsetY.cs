/*
 * Waits until UIRootScale reports that it has adjusted, then once multiplies this object's world y
 * by UIRoot's manual height over UIRootScale's. Example: 1200 / 960 = 1.25 moves y from 0.4 to
 * 0.5.
 */
using UnityEngine;

public class UIAutoOffsetY : MonoBehaviour {

	private bool m_adjusted = false;
	private UIRoot m_uiRoot;
	private UIRootScale m_uiRootScale;

	void Awake()
	{
		m_uiRoot = GameObject.FindObjectOfType<UIRoot> ();
		m_uiRootScale = GameObject.FindObjectOfType<UIRootScale> ();
	}

	void Update() {
		if (!m_uiRootScale.adjusted) return;
		if (m_adjusted) return;

		float rate = (float)m_uiRoot.manualHeight / (float)m_uiRootScale.manualHeight;
		if (rate > 1) {
			float newY = transform.position.y * rate;
			transform.position = new Vector3 (
				transform.position.x, 
				newY,
				transform.position.z);
		}

		// Set even when the rate is 1 or less, so the check runs only once.
		m_adjusted = true;
	}
}
