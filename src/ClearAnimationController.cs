/*
 * Becomes active when GameController.Clear runs; its first Update starts the player's clear
 * animation once, and after two seconds it sends callBack to eventReceiver on every frame.
 */
using UnityEngine;

public class ClearAnimationController : MonoBehaviour {
	public MonoBehaviour eventReceiver;
	public string callBack;

	private float m_Time;
	private bool m_playerAnimationStarted;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		m_Time += Time.deltaTime;

		if (!m_playerAnimationStarted) {
			var playerController = FindObjectOfType<PlayerController>();
			playerController.Clear();
			m_playerAnimationStarted = true;
		}

		if (m_Time > 2) {
			eventReceiver.SendMessage(callBack);
		}
	}
}
