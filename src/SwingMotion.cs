using UnityEngine;

/// <summary>
/// Rocks the z rotation between minDegree and maxDegree. In eased mode it follows a sine around the
/// midpoint. In the other mode it moves at constant speed and bounces off the limits. Either way,
/// one sweep takes cycleTime seconds. offsetDegree is the starting sine phase when eased, and the
/// starting angle when not eased.
/// </summary>
public class SwingMotion : BaseMotion {
	public float minDegree;
	public float maxDegree;
	public float cycleTime;
	public bool isEased;

	float speed;

	public float initialDirection = 1;
	float direction;
	
	//settings for easing
	public float offsetDegree;
	float easeDegreeSpeed;
	float easeDegree;

	// Use this for initialization
	void Start () {
		if (isEased) {
			// The phase advances 180 degrees per cycleTime, so one full back-and-forth takes twice
			// cycleTime.
			easeDegreeSpeed = 180.0f / cycleTime;
			easeDegree = offsetDegree;
			
			// With min -30 and max 30, the centre is 0 and the amplitude is 30; a phase of 90
			// gives 30.
			float degree = minDegree + (maxDegree - minDegree) / 2.0f + (maxDegree - minDegree) / 2.0f * Mathf.Sin (Mathf.Deg2Rad * easeDegree);
			transform.localRotation = Quaternion.Euler (0, 0, degree);
		} else {
			// speed is in degrees per second, so one linear sweep also lasts cycleTime.
			speed = (maxDegree - minDegree) / cycleTime;
			direction = initialDirection;

			gameObject.transform.localRotation = Quaternion.Euler (0, 0, offsetDegree);
		}
	}
	
	void FixedUpdate () {
		if (!gameController.IsPlaying ())
			return;

		if (isEased) {
			easeDegree += easeDegreeSpeed * Time.fixedDeltaTime;

			float degree = minDegree + (maxDegree - minDegree) / 2.0f + (maxDegree - minDegree) / 2.0f * Mathf.Sin (Mathf.Deg2Rad * easeDegree);
			transform.localRotation = Quaternion.Euler (0, 0, degree);
		} else {
			float currentDegree = transform.localRotation.eulerAngles.z;
			if (currentDegree > 360) {
				currentDegree %= 360;
			}
			// eulerAngles reports 0 to 360, so angles above 180 are shifted to negative values
			// (350 becomes -10) so that comparisons with a negative minDegree work.
			if (currentDegree > 180) {
				currentDegree -= 360;
			}
			float nextDegree = currentDegree + direction * speed * Time.fixedDeltaTime;
			// Reaching a limit clamps the angle and reverses the direction.
			if (nextDegree >= maxDegree) {
				nextDegree = maxDegree;
				direction = -1;
			}
			if (nextDegree <= minDegree) {
				nextDegree = minDegree;
				direction = 1;
			}
			transform.localRotation = Quaternion.Euler (0, 0, nextDegree);
		}
	}
}
