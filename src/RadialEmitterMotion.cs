/*
 * Works like the emitter, but each countdown fires emitPointNum copies at once, spread evenly
 * around the full circle from the emitter's z rotation. directionDegree and its variance are not
 * used here.
 */
using UnityEngine;

public class RadialEmitterMotion : EmitterMotion {
	public int emitPointNum;
	
	void FixedUpdate () {
		if (!gameController.IsPlaying ())
			return;
		
		restTimeToEmit -= Time.fixedDeltaTime;
		if (restTimeToEmit < 0.0f) {
			for (int i = 0; i < emitPointNum; i++) {
				GameObject gameObject = InstantiateEmission();
				GoStraightMotion motion = gameObject.AddComponent<GoStraightMotion>();
				motion.speed = speed;
				motion.shouldChangeRotation = shouldRotateEmission;
				if (speedVariance > 0) {
					motion.speed += Random.Range (-speedVariance, speedVariance);
				}
				// The copies are evenly spaced: 4 points at rotation 0 give 0, 90, 180 and 270
				// degrees.
				float degree = transform.localEulerAngles.z + 360.0f / emitPointNum * i;
				motion.directionDegree = degree;
				if (duration > 0) {
					motion.duration = duration;
				}
			}
			// The countdown resets once per burst, not once per copy.
			SetNextTimeToEmit ();
		}
	}
}
