/*
 * Countdown timer shown on a label. It ticks only between Resume and Stop, since m_isPlaying
 * starts false. At zero it clamps, sets m_isTimeOver and tells GameController once. It then stays
 * idle until Reset or Recover clears the flag.
 */
using UnityEngine;

public class TimerController : MonoBehaviour
{
	public float initialTime;
	public float restTime;
	private bool m_isTimeOver;
	private bool m_isPlaying;
	public UILabel timerLabel;

	void Start ()
	{
		restTime = initialTime;
		m_isTimeOver = false;
	}

	void Update ()
	{
		if (!m_isPlaying) {
			return;
		}

		if (m_isTimeOver) {
			return;
		}

		restTime -= Time.deltaTime;
		if (restTime < 0) {
			restTime = 0;
		}

		UpdateLabel ();

		// restTime was clamped to exactly 0 just above, so this equality test catches the end of
		// the countdown.
		if (restTime == 0) {
			TimeOver ();
		}

	}

	private void UpdateLabel ()
	{
		int seconds = (int)restTime;
		int subSeconds = (int)((restTime - seconds) * 100);
		// Example: 12.345 seconds shows "012:34". The label turns yellow below 30 seconds and red
		// below 10.
		timerLabel.text = string.Format ("{0:D3}:{1:D2}", seconds, subSeconds);

		if (restTime < 10) {
			timerLabel.color = Color.red;
		} else if (restTime < 30) {
			timerLabel.color = Color.yellow;
		} else {
			timerLabel.color = Color.white;
		}
	}

	public void Stop ()
	{
		m_isPlaying = false;
	}
	
	public void Resume ()
	{
		m_isPlaying = true;
	}

	public void Reset ()
	{
		// The label keeps its old text until the next frame that ticks.
		restTime = initialTime;
		m_isTimeOver = false;
	}

	public void Recover (int i)
	{
		// Adds i whole seconds and clears the time-over flag, so a running timer counts down
		// again.
		restTime += i;
		if (m_isTimeOver) {
			m_isTimeOver = false;
		}
		UpdateLabel ();
	}

	public void TimeOver ()
	{
		m_isTimeOver = true;
		GameController gameController = FindObjectOfType<GameController> ();
		gameController.OnTimeOver ();
	}

	public bool IsTimeOver ()
	{
		return m_isTimeOver;
	}
}
