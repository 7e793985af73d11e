/*
 * Builds a rectangular frame of width by height centred on the origin: one loop places matching
 * top and bottom pieces along the horizontal edges, a second places left and right pieces up the
 * vertical edges, and a shared counter raises the sorting order for each pair.
 */
using UnityEngine;

public class BoxLayout : BaseLayout {
	public float width = 5f;
	public float height = 5f;
	public float interval = 0.63f;
	public GameObject topPrefab;
	public GameObject bottomPrefab;
	public GameObject leftPrefab;
	public GameObject rightPrefab;
	public GameObject cornerPrefab;

	public override void LayoutGameObjects()
	{
		int sortingOrder = 0;

		int horizontalMaxIndex = Mathf.FloorToInt(width / interval);
		// Starts at 1 and stops before the last slot, leaving the corner positions to the vertical
		// columns, whose first and last slots sit at those same corners.
		for (int index = 1; index < horizontalMaxIndex - 1; index++) {
			GameObject prefab = (index == 0 || index == horizontalMaxIndex - 1) ? cornerPrefab : topPrefab;

			GameObject obj = (GameObject) Instantiate(prefab);
			obj.transform.parent = this.transform;
			// Spreads slots evenly across the full width including both ends, e.g. width 5 and
			// interval 0.63 give 7 slots 5/6 apart, from -2.5 to 2.5.
			float x = - width / 2 + width * index / (horizontalMaxIndex - 1);
			float y = height / 2;
			obj.transform.position = new Vector3(x, y, obj.transform.position.z) ;
			SetSortingOrderToAllChildren(obj, sortingOrder);

			prefab = (index == 0 || index == horizontalMaxIndex - 1) ? cornerPrefab : bottomPrefab;
			
			GameObject obj2 = (GameObject) Instantiate(prefab);
			obj2.transform.parent = this.transform;
			y = - height / 2;
			obj2.transform.position = new Vector3(x, y, obj2.transform.position.z );
			SetSortingOrderToAllChildren(obj2, sortingOrder);
			sortingOrder++;
		}

		int verticalMaxIndex = Mathf.FloorToInt(height / interval);
		for (int index = 0; index < verticalMaxIndex; index++) {
			// The two slots at each end of a column use cornerPrefab.
			GameObject prefab = (index <= 1 || index >= verticalMaxIndex - 2) ? cornerPrefab : leftPrefab;
			
			GameObject obj = (GameObject) Instantiate(prefab);
			obj.transform.parent = this.transform;
			float x = - width / 2;
			float y = - height / 2 + height * index / (verticalMaxIndex - 1);
			obj.transform.position = new Vector3(x, y, obj.transform.position.z) ;
			SetSortingOrderToAllChildren(obj, sortingOrder);


			prefab = (index <= 1 || index >= verticalMaxIndex - 2) ? cornerPrefab : rightPrefab;
			
			GameObject obj2 = (GameObject) Instantiate(prefab);
			obj2.transform.parent = this.transform;
			x = width / 2;
			obj2.transform.position = new Vector3(x, y, obj2.transform.position.z );
			SetSortingOrderToAllChildren(obj2, sortingOrder);
			sortingOrder++;
		}
	}

}
