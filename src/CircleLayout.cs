/*
 * Places copies of one prefab along an arc of the given radius around the origin, from startDegree
 * to endDegree, each turned by its own angle.
 */
using UnityEngine;

public class CircleLayout : BaseLayout {
	public GameObject prefab;
	public float startDegree;
	public float radius = 3f;
	public float endDegree = 90f;
	public float interval = 0.63f;

	public override void LayoutGameObjects()
	{
		// e.g. radius 3 over 90 degrees gives about 4.71, so 7 pieces at 0.63.
		float arcLength = radius * Mathf.Deg2Rad * (endDegree - startDegree);
		float maxIndex = Mathf.FloorToInt(arcLength / interval);
		for (int index = 0; index < maxIndex; index++) {
			GameObject obj = (GameObject) Instantiate(prefab);
			obj.transform.parent = this.transform;
			// Both end angles get a piece: 7 pieces over 90 degrees sit 15 degrees apart.
			float degree = startDegree + (endDegree - startDegree) * index / (maxIndex - 1);
			float angle = Mathf.Deg2Rad * degree;
			obj.transform.position = new Vector3(radius * Mathf.Cos(angle), radius * Mathf.Sin(angle), obj.transform.position.z) ;
			// A z rotation equal to the angle turns each piece to follow the arc.
			obj.transform.rotation = Quaternion.Euler(0, 0, degree);
			SetSortingOrderToAllChildren(obj, index);
		}
	}
}
