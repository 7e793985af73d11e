/*
 * Places objects on a grid centred on a given point. Both public methods get each item's spot from
 * its index through CalcCenterPosition. TableLayoutPrefab instantiates num copies and sets their
 * world positions, while TableLayoutObjects moves existing objects by local position.
 */
using UnityEngine;

public class LayoutHelper : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
	}

	public void TableLayoutPrefab (GameObject prefab, int num, int columns, int rows, Vector2 center, float horizontalInterval = 10f, float verticalInterval = 10f)
	{
		for (int i = 0; i < num; i++) {
			GameObject go = (GameObject)Instantiate (prefab);
			Vector2 pos = CalcCenterPosition (i, columns, rows, center, horizontalInterval, verticalInterval);
			go.transform.position = pos;
		}
	}

	public void TableLayoutObjects (GameObject[] objects, int columns, int rows, Vector2 center, float horizontalInterval = 10f, float verticalInterval = 10f)
	{
		for (int i = 0; i < objects.Length; i++) {
			GameObject obj = objects [i];
			Vector2 pos = CalcCenterPosition (i, columns, rows, center, horizontalInterval, verticalInterval);
			obj.transform.localPosition = pos;

		}
	}

	/// <summary>
	/// Fills the grid row by row from the upper left. index/columns is the row and index%columns
	/// the column, offset from a corner that sits half the grid's span away from center. Example: 3
	/// columns, 2 rows, intervals of 10 and center (0,0) give an upper-left of (-10,5), and index 4
	/// (row 1, column 1) lands at (0,-5).
	/// </summary>
	private Vector2 CalcCenterPosition (int index, int columns, int rows, Vector2 center, float horizontalInterval = 10f, float verticalInterval = 10f)
	{
		// columns must be nonzero or the integer division throws. rows only shifts the vertical
		// centring, so indices past columns*rows keep going downward.
		int i = index / columns;
		int j = index % columns;
		Vector2 diffPos = new Vector2 (j * horizontalInterval, -i * verticalInterval);

		Vector2 upperLeft = new Vector2 (center.x - (columns - 1) * horizontalInterval / 2, center.y + (rows - 1) * verticalInterval / 2);
		Vector2 resultPos = new Vector2 (upperLeft.x + diffPos.x, upperLeft.y + diffPos.y);
		return resultPos;
	}
}
