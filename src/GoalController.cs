using UnityEngine;

public class GoalController : MonoBehaviour {
	private GameController m_gameController;

	// Use this for initialization
	void Start ()
	{
		m_gameController = FindObjectOfType<GameController>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any trigger with the Player tag clears the stage, including a second touch.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == "Player") {
			m_gameController.Clear();
		}
	}
}
