/*
 * Shared base for the motion components: Awake caches the scene's GameController, which every
 * subclass polls so it moves only while the game is playing, and adds a physics body and a sorting
 * layer to the object.
 */
using UnityEngine;

public class BaseMotion : MonoBehaviour {
	public string sortingLayerName = "MovingObstacle";
	protected GameController gameController;

	void Awake () {
		gameController = FindObjectOfType<GameController>();
		
		//自分自身にRigidbody2Dが付いていない場合、付ける。
		if( !GetComponent<Rigidbody2D>() ) {
			gameObject.AddComponent<Rigidbody2D>();
			// A body added here has gravity and drag zeroed, so it drifts only when a subclass
			// moves it.
			rigidbody2D.gravityScale = 0;
			rigidbody2D.angularDrag = 0;
			rigidbody2D.drag = 0;
		}
		
		//自分自身の子要素のスプライトレイヤーのソートレイヤー名を変更する。
		SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer spriteRenderer in spriteRenderers) {
			spriteRenderer.sortingLayerName = sortingLayerName;
		}
	}
}
