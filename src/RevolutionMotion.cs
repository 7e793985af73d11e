using UnityEngine;

/// <summary>
/// Orbits the object around centerPosition at radius, starting at offsetDegree and adding
/// speedDegree per fixed tick. The step is not scaled by time.
/// </summary>
public class RevolutionMotion : BaseMotion {
	public Vector2 centerPosition;
	public float radius = 0.0f;
	public float speedDegree = 0.0f;
	public float offsetDegree = 0.0f;

	float currentDegree;

	void Start () {
		// A zero centre means "orbit around where the object was placed", so Start moves the
		// object out by radius from that spot.
		if (centerPosition == Vector2.zero) {
			centerPosition = new Vector2 (transform.position.x, transform.position.y);
		}
		float radian = offsetDegree * Mathf.Deg2Rad;
		float nextPositionX = centerPosition.x + radius * Mathf.Cos (radian);
		float nextPositionY = centerPosition.y + radius  * Mathf.Sin (radian);
		transform.position = new Vector3 (nextPositionX, nextPositionY, transform.position.z);
	}

	void FixedUpdate () {
		if (!gameController.IsPlaying ())
			return;

		// currentDegree grows without wrapping, and the cosine and sine handle any angle.
		currentDegree += speedDegree;
		float radian = (offsetDegree + currentDegree) * Mathf.Deg2Rad;
		float nextPositionX = centerPosition.x + radius * Mathf.Cos (radian);
		float nextPositionY = centerPosition.y + radius  * Mathf.Sin (radian);
		transform.position = new Vector3 (nextPositionX, nextPositionY, transform.position.z);
	}
}
