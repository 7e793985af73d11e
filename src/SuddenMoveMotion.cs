using UnityEngine;

/// <summary>
/// Repeats a cycle: the object moves out from its start along a fixed direction and back within
/// moveDuration, then rests for stopDuration. The offset is moveDistance times
/// sin(π·t/moveDuration) raised to sharpLevel, so the peak comes halfway through the move, and a
/// higher sharpLevel makes the peak narrower.
/// </summary>
public class SuddenMoveMotion : BaseMotion {
	public float moveDistance = 0;
	public float moveDirectionDegree = 0;
	public float sharpLevel = 1;
	public float stopDuration;
	public float moveDuration;
	public float offsetElapsedTime = 0;
	
	bool isStopMode = false;
	float elapsedTime;
	Vector3 positionDiff;
	Vector3 initialPosition;

	void Start () {
		initialPosition = transform.localPosition;
		// offsetElapsedTime starts the object partway into its first move.
		elapsedTime = offsetElapsedTime;
		float radian = moveDirectionDegree * Mathf.Deg2Rad;
		positionDiff = new Vector3 (moveDistance * Mathf.Cos (radian), 
		                            moveDistance * Mathf.Sin (radian), 
		                            0);
	}

	void FixedUpdate () {
		if (!gameController.IsPlaying ())
			return;

		elapsedTime += Time.fixedDeltaTime;
		if (isStopMode) {
			if (elapsedTime >= stopDuration) {
				isStopMode = false;
				elapsedTime = 0;
			}
		} else {
			if (elapsedTime >= moveDuration) {
				isStopMode = true;
				// The time is clamped to the end of the move, so the last sample is sin(π) and the
				// object lands back at its start.
				elapsedTime = moveDuration;
			}
			float radian = elapsedTime / moveDuration * Mathf.PI;
			float rate = Mathf.Pow (Mathf.Sin (radian), sharpLevel);
			// Float sin(π) can be a tiny negative number, and Pow of a negative number with a
			// fractional exponent gives NaN, which is treated as 0 here.
			if (float.IsNaN (rate)) {
				rate = 0;
			}
			Vector3 nextPosition = new Vector3 (initialPosition.x + positionDiff.x * rate, 
			                                    initialPosition.y + positionDiff.y * rate, 
			                                    initialPosition.z);
			transform.localPosition = nextPosition;
			
			if (elapsedTime >= moveDuration) {
				// The time is reset here, so the stop phase counts from 0.
				elapsedTime = 0;
			}
		}
	}
}
