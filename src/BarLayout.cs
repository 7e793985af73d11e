/*
 * Stacks prefab pieces into a vertical bar centred on the origin, with ChoosePrefab picking the
 * piece for each slot and the base class setting each piece's sorting order to its slot.
 */
using UnityEngine;

public class BarLayout : BaseLayout {
	public float length = 4f;
	public float interval = 0.6f;
	public GameObject topPrefab;
	public GameObject middlePrefab;
	public GameObject bottomPrefab;
	public GameObject centerPrefab;
	public int centerPrefabNum;

	public override void LayoutGameObjects()
	{
		float maxIndex = Mathf.FloorToInt(length / interval);
		for (int index = 0; index < maxIndex; index++) {
			GameObject obj = (GameObject) Instantiate(ChoosePrefab(index, (int)maxIndex));
			obj.transform.parent = this.transform;
			// Centres the stack on y = 0: length 4 and interval 0.6 give 6 pieces at y -1.5, -0.9,
			// ... 1.5.
			float y = - interval * (maxIndex - 1) / 2 + interval * index;
			obj.transform.position = new Vector3(obj.transform.position.x, y, obj.transform.position.z) ;
			SetSortingOrderToAllChildren(obj, index);
		}
	}

	private GameObject ChoosePrefab(int index, int totalNum) {
		// Slot 0 takes bottomPrefab and the last slot topPrefab; slots near the middle take
		// centerPrefab when it is set, e.g. 6 slots with centerPrefabNum 2 give |index - 2.5| < 1,
		// so slots 2 and 3.
		GameObject prefab = (index == 0) ? bottomPrefab : (index == totalNum - 1) ? topPrefab : 
			(centerPrefab && (Mathf.Abs(index - totalNum / 2f + 0.5f) < Mathf.Ceil((float)centerPrefabNum / 2))) ? centerPrefab : middlePrefab;
		Debug.Log ("hoge");
		return prefab;
	}
}
