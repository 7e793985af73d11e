using UnityEngine;

/// <summary>
/// Moves the camera toward the Player-tagged object on each axis that follows, smoothed by Lerp.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	public bool followX = true;
	public bool followY = true;
	public float xSmooth = 5f;
	public float ySmooth = 5f;
	private Transform player;

	void Awake ()
	{
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	void FixedUpdate ()
	{
		float x = transform.position.x;
		float y = transform.position.y;
		if (followX) {
			x = Mathf.Lerp (x, player.position.x, xSmooth * Time.deltaTime);
		}
		if (followY) {
			y = Mathf.Lerp (y, player.position.y, ySmooth * Time.deltaTime);
		}
		transform.position = new Vector3 (x, y, transform.position.z);
	}
}
