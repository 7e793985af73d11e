/*
 * Moves the object back and forth on each axis inside a box of ±maxDistance around its placed
 * position, moving speed units per fixed tick. The tick is not scaled by time. directionX and
 * directionY flip at the edges.
 */
using UnityEngine;

public class GoAndBackMotion : BaseMotion {
	public float speedX = 0.0f;
	public float speedY = 0.0f;
	public float maxDistanceX = 0.0f;
	public float maxDistanceY = 0.0f;
	public float offsetX = 0.0f;
	public float offsetY = 0.0f;
	
	public float directionX = 1.0f;
	public float directionY = 1.0f;
	
	Vector3 initialPosition;
	void Start () {
		// initialPosition is the position before the offset, so the offset only shifts the start
		// point within the range.
		initialPosition = transform.position;
		transform.position = new Vector3(initialPosition.x + offsetX, initialPosition.y + offsetY, initialPosition.z);
	}

	void FixedUpdate () {
		if (!gameController.IsPlaying ())
			return;

		float positionX = transform.position.x;
		float positionY = transform.position.y;
		float nextPositionX = positionX + directionX * speedX;
		float nextPositionY = positionY + directionY * speedY;
		// When the step would pass the edge, it is clamped and the direction reverses. Example:
		// with start 0, max 2 and speed 0.5, moving +1 from 1.8 would give 2.3, so it is set to 2
		// and the direction becomes -1. A maxDistance of 0 keeps that axis pinned at the start.
		if (Mathf.Abs (initialPosition.x - nextPositionX) >= maxDistanceX) {
			if (nextPositionX < initialPosition.x) {
				nextPositionX = initialPosition.x - maxDistanceX;
				directionX = 1.0f;
			} else {
				nextPositionX = initialPosition.x + maxDistanceX;
				directionX = -1.0f;
			}
		}
		if (Mathf.Abs (initialPosition.y - nextPositionY) >= maxDistanceY) {
			if (nextPositionY < initialPosition.y) {
				nextPositionY = initialPosition.y - maxDistanceY;
				directionY = 1.0f;
			} else {
				nextPositionY = initialPosition.y + maxDistanceY;
				directionY = -1.0f;
			}		
		}
		transform.position = new Vector3 (nextPositionX, nextPositionY, transform.position.z);
	}
}
