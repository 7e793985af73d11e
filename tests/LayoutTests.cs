/*
 * Checks that the stage's layout components place their child pieces from their fields. It covers
 * piece counts and one piece's position per layout after loading, a rebuild after editing fields
 * and ticking resetLayout, and LayoutHelper.TableLayoutPrefab spreading prefab copies around a
 * center.
 */
using UnityEngine;
using Xunit;

public class LayoutTests : GameTest
{
	[Theory]
	[InlineData ("OuterWalls", 106, 0, -4.5f, 22f)]
	[InlineData ("BoxWalls", 24, 0, 18.333f, 2.5f)]
	[InlineData ("BarWall", 6, 5, 30f, 1.5f)]
	[InlineData ("CircleWall", 7, 6, 40f, 3f)]
	[InlineData ("CurveWalls", 14, 7, 54f, 0f)]
	[InlineData ("PathWalls", 12, 1, 61f, -2f)]
	public void TickedLayoutsLayTheirPiecesFromTheirFields (string name, int count, int index, float x, float y)
	{
		Load ("Stage1");
		Transform layout = Find (name).transform;
		Assert.Equal (count, layout.childCount);
		Vector3 position = layout.GetChild (index).position;
		// Positions are compared to two decimal places, so small float error in the layout math
		// does not fail the test.
		Assert.Equal (x, position.x, 2);
		Assert.Equal (y, position.y, 2);
	}

	[Fact]
	public void TickingResetLayoutRebuildsFromTheEditedFields ()
	{
		Load ("Stage1");
		Do ("set OuterWalls OuterBoxLayout width 5", "set OuterWalls OuterBoxLayout height 5", "set OuterWalls OuterBoxLayout resetLayout true");
		// A frame runs after the edits so the ticked resetLayout can rebuild the pieces before the
		// children are counted.
		Host.Frame ();
		Transform layout = Find ("OuterWalls").transform;
		Assert.Equal (24, layout.childCount);
		Assert.Equal (new Vector3 (-2.5f, 6.5f, 0f).ToString (), layout.GetChild (1).position.ToString ());
		Assert.Equal (1, layout.GetChild (2).GetComponent<SpriteRenderer> ().sortingOrder);
		Assert.Equal (90f, Find ("CircleWall").transform.GetChild (6).rotation.eulerAngles.z, 2);
	}

	[Fact]
	public void TableLayoutPrefabPlacesCopiesRowByRowAroundTheCenter ()
	{
		Load ("Home");
		GameObject prefab = Host.MakePrefab (new GameObject ("Tile"));
		Object.FindObjectOfType<LayoutHelper> ().TableLayoutPrefab (prefab, 4, 3, 2, Vector2.zero);
		// The first and fourth copies share x = -10 and sit 10 apart in y, so the fourth copy
		// starts the second row.
		Assert.Equal (new Vector3 (-10f, 5f, 0f).ToString (), Find ("Tile", 1).transform.position.ToString ());
		Assert.Equal (new Vector3 (-10f, -5f, 0f).ToString (), Find ("Tile", 4).transform.position.ToString ());
	}
}
