/*
 * Trigger zone that, when the object tagged Player enters, tells GameController to stop forced
 * scrolling, start it along x and y, or both.
 */
using UnityEngine;

public class ScrollStarterController : MonoBehaviour
{
	GameController m_gameController;

	/// <summary>
	/// For each axis, -1 starts reverse scrolling, 1 starts standard scrolling, and any other value
	/// leaves that axis alone.
	/// </summary>
	public int directionX = 0;
	public int directionY = 0;
	public bool isStopper = false;

	void Start ()
	{
		m_gameController = FindObjectOfType<GameController> ();
	}
	
	void Update ()
	{
	}

	void OnTriggerEnter2D (Collider2D collider)
	{
		if (collider.tag == "Player") {

			if (isStopper) {
				// The stop runs before the starts, so one trigger can halt scrolling and then
				// start a new direction.
				m_gameController.StopAllForceScroll (false);
			}

			switch (directionX) {
			case -1:
				m_gameController.StartReverseForceScrollX (false);
				break;
			case 1:
				m_gameController.StartStandardForceScrollX (false);
				break;
			}
			
			switch (directionY) {
			case -1:
				m_gameController.StartReverseForceScrollY (false);
				break;
			case 1:
				m_gameController.StartStandardForceScrollY (false);
				break;
			}
		}
	}
}
