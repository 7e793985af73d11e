/*
 * Enums for tween or animation playback direction, when to enable or disable a target, and which
 * input events can serve as triggers.
 */
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
	
	/// <summary>
	/// Reverse and Forward use the same -1 and 1 values as Direction.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
	
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
	
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
