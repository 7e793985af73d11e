using UnityEngine;

/// <summary>
/// Sets the z rotation to offsetDegree, then adds speedDegree per fixed tick while the game is
/// playing.
/// </summary>
public class RotationMotion : BaseMotion {
	public float speedDegree = 1.0f;
	public float offsetDegree = 0.0f;

	void Start () {
		transform.localRotation = Quaternion.Euler (0, 0, offsetDegree);
	}

	void FixedUpdate () {
		if (!gameController.IsPlaying ())
			return;

		transform.localRotation = Quaternion.Euler (0, 0, transform.localEulerAngles.z + speedDegree);
	}
}
