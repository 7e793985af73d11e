/*
 * Builds a rectangular frame of prefabs in world coordinates around the origin. The top and bottom
 * rows span the full width, with corner prefabs at each end. The side columns fill only the slots
 * between the corners. Every instance is parented to this object, and each matched pair shares one
 * sorting order that rises along the build.
 */
using UnityEngine;

public class OuterBoxLayout : BaseLayout {
	public GameObject topPrefab;
	public GameObject bottomPrefab;
	public GameObject leftPrefab;
	public GameObject rightPrefab;

	public GameObject cornerTopRightPrefab;
	public GameObject cornerTopLeftPrefab;
	public GameObject cornerBottomRightPrefab;
	public GameObject cornerBottomLeftPrefab;

	public float width = 5;
	public float height = 5;
	public float interval = 0.63f;

	public override void LayoutGameObjects() {
		int sortingOrder = 0;
		
		// top and bottom
		int topAndBottomNum = Mathf.FloorToInt (width / interval);
		for (int i = 0; i < topAndBottomNum; i++) {
			// The first slot gets the left corner, the last slot gets the right corner, and the
			// rest get the plain edge.
			GameObject topGameObject = i == 0 ? cornerTopLeftPrefab : (i == topAndBottomNum - 1 ? cornerTopRightPrefab: topPrefab);
			GameObject topObject = (GameObject)Instantiate (topGameObject);
			topObject.transform.parent = transform;
			float topPositionX = -width / 2 + width * i / (topAndBottomNum - 1);
			float topPositionY = height / 2;
			topObject.transform.position = new Vector3 (topPositionX, topPositionY, topObject.transform.position.z);
			SetSortingOrderToAllChildren(topObject, sortingOrder);

			GameObject bottomGameObject = i == 0 ? cornerBottomLeftPrefab : (i == topAndBottomNum - 1 ? cornerBottomRightPrefab: bottomPrefab);
			GameObject bottomObject = (GameObject)Instantiate (bottomGameObject);
			bottomObject.transform.parent = transform;
			float bottomPositionY = -height / 2;
			// The bottom piece reuses the top piece's x, so the two rows line up column by column.
			bottomObject.transform.position = new Vector3 (topPositionX, bottomPositionY, bottomObject.transform.position.z);
			SetSortingOrderToAllChildren(bottomObject, sortingOrder);
			
			// The order keeps counting into the side loop, so the side pieces get orders after
			// every top and bottom piece.
			sortingOrder++;
		}
		
		// left and right
		int leftAndRightNum = Mathf.FloorToInt (height / interval);
		// The loop starts at 1 and stops one short of the end, because the corners already fill
		// those rows. The y formula matches the x spacing, so the side pieces line up with the
		// corner heights.
		for (int i = 1; i < leftAndRightNum - 1; i++) {
			GameObject leftObject = (GameObject)Instantiate (leftPrefab);
			leftObject.transform.parent = transform;
			float leftPositionX = -width / 2;
			float leftPositionY = -height / 2 + height * i / (leftAndRightNum - 1);
			leftObject.transform.position = new Vector3 (leftPositionX, leftPositionY, leftObject.transform.position.z);
			SetSortingOrderToAllChildren(leftObject, sortingOrder);

			GameObject rightObject = (GameObject)Instantiate (rightPrefab);
			rightObject.transform.parent = transform;
			float rightPositionX = width / 2;
			rightObject.transform.position = new Vector3 (rightPositionX, leftPositionY, rightObject.transform.position.z);
			SetSortingOrderToAllChildren(rightObject, sortingOrder);
			
			sortingOrder++;
		}
	}
}
