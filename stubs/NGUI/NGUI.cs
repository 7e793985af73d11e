// Small working replacement of the NGUI interface kit: only the widgets and members that the game's
// scripts call, written from those callers.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

/// <summary>
/// On a click, sends functionName with this button's object to target, unless the button is
/// disabled.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick ()
	{
		UIButton button = GetComponent<UIButton> ();
		if (button != null && !button.isEnabled) {
			return;
		}
		target.SendMessage (functionName, gameObject);
	}
}

/// <summary>
/// Reposition puts the active children one under the other, cellHeight apart, in child order.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public float cellHeight;

	public void Reposition ()
	{
		int index = 0;
		for (int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild (i);
			if (child.gameObject.activeSelf) {
				child.localPosition = new Vector3 (0, -cellHeight * index++, child.localPosition.z);
			}
		}
	}
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight;
}
