/*
 * Oscillates the object along a line at directionDegree through its start position in local space.
 * The offset is maxDistance times the sine of the cycle phase, over a period of duration seconds.
 */
using UnityEngine;

public class GoAndBackMotion2 : BaseMotion {
	public float duration = 0.0f;
	public float maxDistance = 0.0f;
	public float directionDegree = 0.0f;
	public float offsetCycleDegree = 0.0f;
	
	Vector3 initialPosition;
	float currentCycleTime;
	
	void Start () {
		initialPosition = transform.localPosition;
		// offsetCycleDegree sets the starting phase: with duration 4 and offset 90, the time
		// starts at 1, which puts the object at full distance.
		currentCycleTime = duration * offsetCycleDegree / 360 ;
		Move ();
	}

	void FixedUpdate () {
		if (!gameController.IsPlaying ())
			return;

		currentCycleTime += Time.fixedDeltaTime;
		// The time wraps to 0 instead of subtracting duration, so any overshoot from that tick is
		// dropped.
		if (currentCycleTime >= duration) {
			currentCycleTime = 0;
		}
		Move ();
	}
	
	void Move () {
		float cycleRadian = 2.0f * Mathf.PI * currentCycleTime / duration;
		float distance = Mathf.Sin (cycleRadian);
		Vector3 nextPosition = new Vector3 (initialPosition.x + maxDistance * distance * Mathf.Cos (directionDegree * Mathf.Deg2Rad), 
		                                    initialPosition.y + maxDistance * distance * Mathf.Sin (directionDegree * Mathf.Deg2Rad), 
		                                    transform.localPosition.z);
		transform.localPosition = nextPosition;
	}
}
