// Plain stand-in of the Unity engine's input (not the engine): held keys and one touch, set by Host.
namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, Space, Escape,
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static bool GetKey (KeyCode key)
		{
			return Host.HeldKeys.Contains (key);
		}

		/// <summary>
		/// "Horizontal" reads the left and right arrows and A and D; "Vertical" the up and down
		/// arrows and W and S.
		/// </summary>
		public static float GetAxisRaw (string axisName)
		{
			bool horizontal = axisName == "Horizontal";
			float value = 0;
			if (GetKey (horizontal ? KeyCode.RightArrow : KeyCode.UpArrow) || GetKey (horizontal ? KeyCode.D : KeyCode.W)) {
				value += 1;
			}
			if (GetKey (horizontal ? KeyCode.LeftArrow : KeyCode.DownArrow) || GetKey (horizontal ? KeyCode.A : KeyCode.S)) {
				value -= 1;
			}
			return value;
		}

		public static int touchCount {
			get { return Host.Touch.HasValue ? 1 : 0; }
		}

		public static Touch GetTouch (int index)
		{
			return Host.Touch.Value;
		}
	}
}
