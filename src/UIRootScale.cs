using UnityEngine;

/// <summary>
/// Sits beside the UIRoot. manualWidth by manualHeight is the design size; on a screen narrower than
/// the design's aspect the root grows taller so the design width still fits.
/// </summary>
public class UIRootScale : MonoBehaviour
{
	public int manualWidth = 640;
	public int manualHeight = 960;
	public bool adjusted;

	void Start ()
	{
		UIRoot uiRoot = GetComponent<UIRoot> ();
		int fittingHeight = Mathf.RoundToInt ((float)manualWidth * Screen.height / Screen.width);
		uiRoot.manualHeight = Mathf.Max (fittingHeight, manualHeight);
		adjusted = true;
	}
}
