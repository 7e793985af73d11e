/*
 * Lays out a curved track as two arcs around the origin, leftPrefab pieces on the inner edge and
 * rightPrefab pieces on the outer edge, with the track width blending from startWidth to endWidth
 * along the curve.
 */
using UnityEngine;

public class CurveLayout : BaseLayout {
	public GameObject leftPrefab;
	public GameObject rightPrefab;
	public float startDegree;
	public float radius = 3f;
	public float endDegree = 90f;
	public float startWidth = 2f;
	public float endWidth = 2f;
	public float innerInterval = 0.63f;
	public float outerInterval = 0.63f;

	public override void LayoutGameObjects()
	{
		float arcLength = radius * Mathf.Deg2Rad * (endDegree - startDegree);
		// Both rows count their pieces against the centre line's arc length, each with its own
		// interval.
		float maxIndex = Mathf.FloorToInt(arcLength / innerInterval);
		for (int index = 0; index < maxIndex; index++) {
			GameObject obj = (GameObject) Instantiate(leftPrefab);
			obj.transform.parent = this.transform;

			// Width blends linearly by slot, e.g. widths 2 to 4 over 7 slots give width 3 at slot
			// 3, so with radius 3 that piece sits at radius 3 - 1.5 = 1.5.
			float width = startWidth + (endWidth - startWidth) * index / (maxIndex - 1);
			float innerRadius = radius - width / 2;
			float degree = startDegree + (endDegree - startDegree) * index / (maxIndex - 1);
			float angle = Mathf.Deg2Rad * degree;
			obj.transform.position = new Vector3(innerRadius * Mathf.Cos(angle), innerRadius * Mathf.Sin(angle), obj.transform.position.z) ;
			obj.transform.rotation = Quaternion.Euler(0, 0, degree);
			SetSortingOrderToAllChildren(obj, index);
		}

		maxIndex = Mathf.FloorToInt(arcLength / outerInterval);
		for (int index = 0; index < maxIndex; index++) {
			GameObject obj = (GameObject) Instantiate(rightPrefab);
			obj.transform.parent = this.transform;

			float width = startWidth + (endWidth - startWidth) * index / (maxIndex - 1);
			// The outer row mirrors the inner one, offset by half the width outward instead of
			// inward.
			float outerRadius = radius + width / 2;
			float degree = startDegree + (endDegree - startDegree) * index / (maxIndex - 1);
			float angle = Mathf.Deg2Rad * degree;
			obj.transform.position = new Vector3(outerRadius * Mathf.Cos(angle), outerRadius * Mathf.Sin(angle), obj.transform.position.z) ;
			obj.transform.rotation = Quaternion.Euler(0, 0, degree);
			SetSortingOrderToAllChildren(obj, index);
		}
	}
}
