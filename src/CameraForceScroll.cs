/*
 * Moves its object by a fixed step each physics tick, then clamps the Player-tagged object inside
 * the main camera's view, so a scrolling screen edge pushes the player along.
 */
using UnityEngine;

public class CameraForceScroll : MonoBehaviour {
	public float scrollX;
	public float scrollY = 0.01f;
	private Transform player;
	private Vector3 playerSize;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void Awake()
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
		var spriteRenderer = player.gameObject.GetComponent<SpriteRenderer>();
		playerSize = spriteRenderer.bounds.size;
	}

	void FixedUpdate()
	{
		Scroll();
		MovePlayer();
	}

	private void Scroll()
	{
		// The step is applied per FixedUpdate and is not scaled by time, so the speed follows the
		// physics rate.
		transform.position = new Vector3(transform.position.x + scrollX, transform.position.y + scrollY, transform.position.z);
	}

	private void MovePlayer()
	{
		float x = player.position.x;
		float y = player.position.y;
		
		// The depth -z maps the viewport corners onto the z = 0 plane when the camera sits back on
		// negative z.
		Vector2 cameraLeftBottomWorldPoint = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, -Camera.main.transform.position.z));
		Vector2 cameraRightTopWorldPoint = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, -Camera.main.transform.position.z));
		
		// Half the sprite size is kept as margin so the whole sprite stays on screen.
		x = Mathf.Clamp(x, cameraLeftBottomWorldPoint.x + playerSize.x / 2, cameraRightTopWorldPoint.x - playerSize.x / 2);
		y = Mathf.Clamp(y, cameraLeftBottomWorldPoint.y + playerSize.y / 2, cameraRightTopWorldPoint.y - playerSize.y / 2);

		player.position = new Vector3(x, y, player.position.z);
	}
}
