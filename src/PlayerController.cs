/*
 * Moves the player from touch drags or keys, drives its Animator, and handles death on contact
 * with obstacles. m_isPlaying starts false, so nothing moves until Resume is called. Touch input
 * moves the transform directly, while keys set the Rigidbody2D velocity. Dead and the R key report
 * to GameController.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	private TouchMove m_touchMove;
	private Animator m_animator;
	private bool m_isAlive;
	private bool m_isPlaying;
	/// <summary>
	/// Upper limit on the length of the touch movement per second; set to 10 in Start.
	/// </summary>
	private float m_maxSpeed;

	public AudioClip m_finishAudioClip;
	public AudioClip m_crashAudioClip;

	private AudioSource m_audioSource;

	void Start ()
	{
		m_touchMove = FindObjectOfType<TouchMove> ();
		m_animator = GetComponent<Animator> ();
		m_audioSource = GetComponent<AudioSource> ();
		m_isAlive = true;
		m_maxSpeed = 10;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// revive
		if (Input.GetKey (KeyCode.R)) {
			// This check runs before the playing and alive gates, so R revives the player even
			// while stopped or dead.
			GameController gameController = FindObjectOfType<GameController> ();
			gameController.RevivePlayer ();
		}

		if (!m_isPlaying) {
			return;
		}


		// stop animation if player dead
		if (!m_isAlive) {
			return;
		}

		// touch control
		float speed = 0;
		if (m_touchMove.IsTouching) {
			// Speed is the length of the last drag. Beyond m_maxSpeed the vector is scaled down to
			// that length, so LastMove (30,40), with length 50, becomes (6,8).
			speed = Vector2.Distance (Vector2.zero, m_touchMove.LastMove);
			Vector2 vec = m_touchMove.LastMove;
			if (speed > m_maxSpeed) {
				vec = new Vector2 (m_touchMove.LastMove.x * m_maxSpeed / speed, m_touchMove.LastMove.y * m_maxSpeed / speed);
				speed = m_maxSpeed;
			}
			transform.position = new Vector3 (transform.position.x + vec.x * Time.deltaTime, transform.position.y + vec.y * Time.deltaTime, transform.position.z);
			// Touch moves the transform itself, so the velocity is cleared and the frame returns
			// before key input can also move the body.
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;

			m_animator.SetFloat ("Speed", 1);
			m_animator.SetFloat ("SpeedX", vec.x);
			return;
		}

		// key control
		float x = 0;
		float y = 0;
		float keyH = Input.GetAxisRaw ("Horizontal");
		if (keyH != 0) {
			x = keyH;
		}
		float keyV = Input.GetAxisRaw ("Vertical");
		if (keyV != 0) {
			y = keyV;
		}

		// WASD overrides the axis values, so holding A forces x to -1 whatever the axis reports.
		if (Input.GetKey (KeyCode.A)) {
			x = -1;
		}
		if (Input.GetKey (KeyCode.D)) {
			x = 1;
		}
		if (Input.GetKey (KeyCode.W)) {
			y = 1;
		}
		if (Input.GetKey (KeyCode.S)) {
			y = -1;
		}

		// attack
		if (Input.GetKey (KeyCode.X)) {
			StartAttack ();
		}


		// Each axis moves at 4 units per second, so a diagonal gives a Speed of about 5.66 (4
		// times the square root of 2).
		float speedLevel = 4;
		float velocityX = speedLevel * x;
		float velocityY = speedLevel * y;
		Vector2 vel = new Vector2 (velocityX, velocityY);

		GetComponent<Rigidbody2D> ().velocity = vel;

		m_animator.SetFloat ("SpeedX", velocityX);
		speed = Mathf.Sqrt (velocityX * velocityX + velocityY * velocityY);
		m_animator.SetFloat ("Speed", speed);
	}

	void StartAttack ()
	{
		m_animator.SetTrigger ("Attack");
	}

	public void Dead ()
	{
		m_isAlive = false;
		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		m_animator.SetTrigger ("Dead");
		m_audioSource.PlayOneShot (m_crashAudioClip);

		GameController gameController = FindObjectOfType<GameController> ();
		gameController.OnPlayerDead ();
	}

	public void PlayFinishSE ()
	{
		m_audioSource.PlayOneShot (m_finishAudioClip);
	}
	
	public bool IsAlive ()
	{
		return m_isAlive;
	}

	public void Revive ()
	{
		m_isAlive = true;
		m_animator.SetTrigger ("Revive");
	}

	public void Clear ()
	{
		m_animator.SetTrigger ("Clear");
	}

	void OnTriggerEnter2D (Collider2D collider)
	{
		string layerName = LayerMask.LayerToName (collider.gameObject.layer);
		if (layerName == "Obstacles" || layerName == "Moving Obstacles") {
			// obstacles
			if (m_isAlive && m_isPlaying) {
				Dead ();
			}
		}
	}

	public void Stop ()
	{
		m_isPlaying = false;
		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
	}

	public void Resume ()
	{
		m_isPlaying = true;
	}
}
