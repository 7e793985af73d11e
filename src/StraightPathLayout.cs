using UnityEngine;

/// <summary>
/// Lays two mirrored walls of prefabs along y, centred on x = 0. The gap between them narrows or
/// widens from startWidth toward endWidth. Each pair takes its index as its sorting order.
/// </summary>
[ExecuteInEditMode]
public class StraightPathLayout : BaseLayout {
	public GameObject leftPrefab;
	public GameObject rightPrefab;
	
	public float length = 4;
	public float startWidth = 2;
	public float endWidth = 2;
	public float interval = 0.6f;

	public override void LayoutGameObjects () {
		int wallNum = Mathf.FloorToInt (length / interval);
		for (int i = 0; i < wallNum; i++) {
			GameObject leftObject = (GameObject)Instantiate (leftPrefab);
			leftObject.transform.parent = transform;
			// i/wallNum never reaches 1, so the last pair stops one step short of endWidth and of
			// the top. Example: length 4 and interval 0.6 give 6 pairs, with y from -2 to about
			// 1.33.
			float leftPositionX = -(startWidth / 2 + (endWidth - startWidth) / 2 * i / wallNum);
			float leftPositionY = -length / 2 + length * i / wallNum;
			leftObject.transform.position = new Vector3(leftPositionX, leftPositionY, leftObject.transform.position.z);
			SetSortingOrderToAllChildren(leftObject, i);

			GameObject rightObject = (GameObject)Instantiate (rightPrefab);
			rightObject.transform.parent = transform;
			// The right piece mirrors the left piece's x and copies its z.
			rightObject.transform.position = new Vector3(-leftPositionX, leftPositionY, leftObject.transform.position.z);
			SetSortingOrderToAllChildren(rightObject, i);
		}
	}
}
