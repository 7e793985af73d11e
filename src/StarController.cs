/*
 * Star pickup: when the object tagged Player touches it, it tells GameController and destroys
 * itself, so each star counts once.
 */
using UnityEngine;

public class StarController : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	
	void OnTriggerEnter2D (Collider2D collider)
	{
		if (collider.tag == "Player") {
			GameController gameController = FindObjectOfType<GameController> ();
			gameController.OnGetStar ();
			Destroy (this.gameObject);
		}
	}
}
