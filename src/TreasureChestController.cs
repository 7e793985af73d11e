/*
 * A hidden chest that appears when a Player-tagged collider enters its trigger. It tells the
 * GameController that treasure was found, then enables its sprite and animator.
 * OnAnimationFinished destroys the chest.
 */
using UnityEngine;

public class TreasureChestController : MonoBehaviour {

	private SpriteRenderer m_renderer;
	private Animator m_animator;

	private GameController m_gameController;

	void Awake () {
		m_gameController = GameObject.FindObjectOfType<GameController> ();

		m_animator = GetComponentInChildren<Animator> ();
		// Kept off until the chest is shown, so the animation cannot start early.
		m_animator.enabled = false;

		m_renderer = GetComponentInChildren<SpriteRenderer> ();
		m_renderer.enabled = false;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.tag == "Player") {
			m_gameController.OnTreasureFound ();
			ShowTreasureChest ();
		}
	}

	void ShowTreasureChest() {
		m_renderer.enabled = true;
		m_animator.enabled = true;
	}
		
	void OnAnimationFinished() {
		Destroy (gameObject);
	}
}
