/*
 * Spawns copies of emission on a countdown while the game is playing, and gives each copy a
 * GoStraightMotion whose speed and heading come from this emitter's settings plus random jitter.
 * restTimeToEmit is the countdown; it is shared with the radial subclass, which reuses
 * SetNextTimeToEmit and InstantiateEmission.
 */
using UnityEngine;

public class EmitterMotion : BaseMotion {
	public string emissionSortingLayerName = "MovingObstacle";
	public int emissionSortingOrder = 1;
	public GameObject emission;
	public float emissionInterval = 0.0f;
	public float emissionIntervalVariance = 0.0f;
	public float speed = 0.0f;
	public float speedVariance = 0.0f;
	public float directionDegree = 0.0f;
	public float directionDegreeVariance = 0.0f;
	public float duration = 0.0f;
	public float offsetTime = 0.0f;
	public bool shouldRotateEmission = true;
	
	protected float restTimeToEmit = 0;
	
	void Start () {
		SetNextTimeToEmit ();
		// offsetTime only delays the first emission; later waits come from SetNextTimeToEmit
		// alone.
		restTimeToEmit += offsetTime;
	}
	
	protected void SetNextTimeToEmit () {
		restTimeToEmit = emissionInterval;
		if (emissionIntervalVariance > 0) {
			// The jitter is symmetric: an interval of 2 with a variance of 0.5 gives a wait
			// between 1.5 and 2.5 seconds.
			restTimeToEmit += Random.Range (-emissionIntervalVariance, emissionIntervalVariance);
		}
	}
	
	void FixedUpdate () {
		if (!gameController.IsPlaying ())
			return;
		
		restTimeToEmit -= Time.fixedDeltaTime;
		// The countdown is reset rather than carried over, so each tick fires at most one
		// emission.
		if (restTimeToEmit < 0.0f) {
			GameObject gameObject = InstantiateEmission();
			// The fields are set right after AddComponent, and GoStraightMotion reads them later
			// in its Start, so the values take effect.
			GoStraightMotion motion = gameObject.AddComponent<GoStraightMotion>();
			motion.speed = speed;
			motion.shouldChangeRotation = shouldRotateEmission;
			if (speedVariance > 0) {
				motion.speed += Random.Range (-speedVariance, speedVariance);
			}
			// The heading is relative to the emitter's own z rotation, so rotating the emitter
			// aims its shots.
			motion.directionDegree = transform.localEulerAngles.z + directionDegree;
			if (directionDegreeVariance > 0) {
				motion.directionDegree += Random.Range (-directionDegreeVariance, directionDegreeVariance);
			}
			// If duration is 0, the GoStraightMotion default lifetime stays in place.
			if (duration > 0) {
				motion.duration = duration;
			}
			SetNextTimeToEmit ();
		}
	}
	protected GameObject InstantiateEmission () {
		// The copy is placed at the emitter's world position and is not parented to it.
		GameObject gameObject = (GameObject)Instantiate (emission);
		gameObject.transform.position = transform.position;
		//発射物の子要素のスプライトレイヤーのソートレイヤー名を変更する。
		SpriteRenderer[] spriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer spriteRenderer in spriteRenderers) {
			spriteRenderer.sortingLayerName = emissionSortingLayerName;
			spriteRenderer.sortingOrder = emissionSortingOrder;
		}
		return gameObject;
	}
}
