/*
 * Jitters its object for duration seconds after StartShake, then restores the position and sends
 * callBack to eventReceiver by SendMessage, either at once or, when callBackDelay is above zero,
 * from FixedUpdate once the delay has passed.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public MonoBehaviour eventReceiver;
	public string callBack;
	public float callBackDelay;
	public float shakeMaxX = 0.05f;
	public float shakeMaxY = 0.05f;
	public float duration = 0.25f;
	private bool m_shouldCallBack;
	private float m_callBackTime;

	private float m_time;
	private bool m_isShaking;
	private Vector3 m_offset;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate()
	{
		if (!m_isShaking) {
			CheckCallBack();
			return;
		}
		Shake ();
	}

	void CheckCallBack()
	{
		if (!m_shouldCallBack) {
			return;
		}

		// Counts only while not shaking and fires on the first step where the sum exceeds
		// callBackDelay.
		m_callBackTime += Time.fixedDeltaTime;
		if (m_callBackTime > callBackDelay) {
			eventReceiver.SendMessage (callBack);
			m_shouldCallBack = false;
			m_callBackTime = 0f;
		}
	}

	void Shake()
	{
		m_time += Time.fixedDeltaTime;
		if (m_time > duration) {
			StopShake ();
			return;
		}
		float shakeX = Random.Range (-shakeMaxX, shakeMaxX);
		float shakeY = Random.Range (-shakeMaxY, shakeMaxY);
		// Each jitter replaces the last one, so the camera does not drift.
		Vector3 offset = new Vector3(shakeX, shakeY, 0f);
		transform.position = transform.position - m_offset + offset;
		m_offset = offset;
	}

	public void StartShake()
	{
		m_isShaking = true;
	}

	public void StopShake()
	{
		m_time = 0f;
		m_isShaking = false;
		// Removing the last jitter puts the camera back where it would be without shaking;
		// resetting m_time here lets the next StartShake run a full duration.
		transform.position = transform.position - m_offset;
		m_offset = Vector3.zero;
		if (callBackDelay == 0f) {
			eventReceiver.SendMessage(callBack);
		} else {
			m_shouldCallBack = true;
		}
	}


}
