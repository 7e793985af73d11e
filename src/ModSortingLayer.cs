/*
 * On Start, moves every child sprite to layerName. A nonzero sortingOrder also overwrites each
 * sprite's order, while 0 keeps the existing orders.
 */
using UnityEngine;

public class ModSortingLayer : MonoBehaviour {
	public string layerName;
	public int sortingOrder = 0;
	
	void Start () {
		//自分自身の子要素のスプライトレイヤーのソートレイヤー名を変更する。
		SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer spriteRenderer in spriteRenderers) {
			spriteRenderer.sortingLayerName = layerName;
			if (sortingOrder != 0) {
				spriteRenderer.sortingOrder = sortingOrder;
			}
		}
	}
}
