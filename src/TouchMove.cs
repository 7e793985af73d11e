/*
 * Tracks the first touch and turns its per-frame movement into a world-space velocity, published
 * in LastMove for other components to read. Update starts tracking when a finger lands and resets
 * everything when all fingers lift. While touching, each frame pushes a new sample into a short
 * history, and LastMove is the average of that history. Frames where the finger is not moving push
 * zero.
 */
using UnityEngine;

public class TouchMove : MonoBehaviour {

	/// <summary>
	/// Length of the velocity history; with 1, the average is simply the latest sample.
	/// </summary>
	int moveNum = 1;

	public bool IsTouching;
	public Vector2 LastMove;

	private Vector2 m_previousPosition;
	private bool m_firstMoveFramePassed;
	private Vector2[] m_moves;

	// Use this for initialization
	void Start () {
		IsTouching = false;
		LastMove = Vector2.zero;

		m_previousPosition = Vector2.zero;
		m_firstMoveFramePassed = false;

		m_moves = new Vector2[moveNum];
		for (int i = 0; i < moveNum; i++) {
			m_moves[i] = Vector2.zero;
		}
	}

	// Update is called once per frame
	void Update () {
		int touchCount = Input.touchCount;

		if (IsTouching && touchCount == 0) {
			ResetTouch ();
			return;
		}

		if (!IsTouching && touchCount > 0) {
			StartTouch ();
		}

		if (IsTouching) {
			MoveTouch ();
		}
	}

	void MoveTouch() {
		Touch touch = Input.GetTouch (0);

		Vector2 prevPos = m_previousPosition;
		m_previousPosition = touch.position;

		// Stationary or ending phases push a zero sample, so a held finger drops LastMove to zero.
		if (touch.phase != TouchPhase.Moved) {
			UpdateMoves (Vector2.zero);
			LastMove = Average (m_moves);
			return;
		}

		// Skips velocity on the first moving frame but still records its position, so the next
		// frame measures from a real move position.
		if (!m_firstMoveFramePassed) {
			m_firstMoveFramePassed = true;
			return;
		}

		// The z value is the distance from the camera; with the camera at z = -10, both points
		// land on the z = 0 plane.
		Vector3 currentWorldPosition = Camera.main.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y, -Camera.main.transform.position.z));
		Vector3 previousWorldPosition = Camera.main.ScreenToWorldPoint (new Vector3 (prevPos.x, prevPos.y, -Camera.main.transform.position.z));

		float scale = 2f;
		// Example: a 0.1 world-unit move in 0.02 s gives 0.1 / 0.02 * 2 = 10.
		float vx = (currentWorldPosition.x - previousWorldPosition.x) / Time.deltaTime * scale;
		float vy = (currentWorldPosition.y - previousWorldPosition.y) / Time.deltaTime * scale;
		Vector2 thisMove = new Vector2 (vx, vy);

		UpdateMoves (thisMove);
		LastMove = Average (m_moves);
	}

	/// <summary>
	/// Shifts the history so the newest sample sits at index 0 and the oldest falls off.
	/// </summary>
	void UpdateMoves(Vector2 lastMove) {
		Vector2[] newMoves = new Vector2[moveNum];

		for (int i = 0; i < newMoves.Length; i++) {
			newMoves [i] = (i == 0) ? lastMove : m_moves [i - 1];
		}

		m_moves = newMoves;
	}

	/// <summary>
	/// Assumes a non-empty array; an empty one would divide by zero.
	/// </summary>
	Vector2 Average(Vector2[] vectors) {
		float x = 0, y = 0;

		int num = vectors.Length;

		for (int i = 0; i < num; i++) {
			x += vectors [i].x;
			y += vectors [i].y;
		}

		Vector2 average = new Vector2 (x / num, y / num);
		return average;
	}

	void StartTouch() {
		Touch touch = Input.GetTouch (0);

		IsTouching = true;
		m_previousPosition = touch.position;
		LastMove = Vector2.zero;

		for (int i = 0; i < moveNum; i++) {
			m_moves [i] = Vector2.zero;
		}
	}

	void ResetTouch() {
		IsTouching = false;

		m_previousPosition = Vector2.zero;
		m_firstMoveFramePassed = false;
		LastMove = Vector2.zero;

		for (int i = 0; i < moveNum; i++) {
			m_moves [i] = Vector2.zero;
		}
	}
}
