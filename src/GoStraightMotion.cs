using UnityEngine;

/// <summary>
/// Moves the object in a straight local-space line by a fixed step per tick, and destroys it after
/// duration seconds. A duration of 0 or less keeps it alive.
/// </summary>
public class GoStraightMotion : BaseMotion {
	public float speed = 0.1f;
	public float duration = 5.0f;
	public float directionDegree;
	public bool shouldChangeRotation = true;
	
	float elapsedTime;
	float speedX;
	float speedY;

	void Start () {
		if (shouldChangeRotation) {
			// The direction is added to the current z rotation, so the sprite faces its travel.
			transform.localRotation = Quaternion.Euler (0, 0, transform.localEulerAngles.z + directionDegree);
		}
		float theta = directionDegree * Mathf.Deg2Rad;
		// speed is applied per tick: 0.1 at 90 degrees gives a step of (0, 0.1).
		speedX = speed * Mathf.Cos (theta);
		speedY = speed * Mathf.Sin (theta);
	}

	void FixedUpdate () {
		if (!gameController.IsPlaying ())
			return;

		elapsedTime += Time.fixedDeltaTime;
		if (duration > 0 && elapsedTime > duration) {
			// Destroy takes effect later, so the position update below still runs on this tick.
			Destroy (gameObject);
		}
		transform.localPosition = new Vector3 (transform.localPosition.x + speedX, transform.localPosition.y + speedY, transform.localPosition.z);
	}
}
