/*
 * Edit-mode base for layouts: ticking resetLayout in the editor clears the children and rebuilds
 * them through the subclass's LayoutGameObjects.
 */
using UnityEngine;

[ExecuteInEditMode]
public abstract class BaseLayout : MonoBehaviour
{
	public bool resetLayout;

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
		if (Application.isEditor && resetLayout) {
			// Layouts write world positions, so the object is moved to the origin while they run
			// and put back afterwards, which carries the new children along.
			Vector3 originPosition = transform.position;
			transform.position = Vector3.zero;
			DestroyAllChildren();
			LayoutGameObjects();
			resetLayout = false;
			transform.position = originPosition;
		}
	}

	public abstract void LayoutGameObjects();

	private void DestroyAllChildren()
	{
		int childCount = transform.childCount;
		for (int i = 0; i < childCount; i++) {
			// DestroyImmediate shifts the remaining children down, so child 0 is removed
			// childCount times.
			DestroyImmediate(transform.GetChild(0).gameObject);
		}
	}

	protected void SetSortingOrderToAllChildren(GameObject obj, int sortingOrder)
	{
		// Includes obj itself; because slots pass their index, later pieces draw over earlier
		// ones.
		SpriteRenderer[] spriteRenderers = obj.GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer sr in spriteRenderers) {
			sr.sortingOrder = sortingOrder;
		}
	}
}
