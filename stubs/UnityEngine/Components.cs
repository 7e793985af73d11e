// Plain stand-in of the Unity engine's built-in components (not the engine): rendering, sound,
// camera and 2D physics. Nothing is drawn or heard; sounds print a line, the rest keeps its values.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Vector2 size;
	}

	public class AudioClip : Object
	{
	}

	public class Texture : Object
	{
	}

	public enum TextureFormat
	{
		RGB24,
		ARGB32,
	}

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height, TextureFormat format, bool mipmap)
		{
		}

		/// <summary>
		/// Reads nothing here, whereas Unity copies screen pixels into the texture.
		/// </summary>
		public void ReadPixels (Rect source, int destX, int destY, bool recalculateMipMaps)
		{
		}

		public void SetPixel (int x, int y, Color color)
		{
		}

		public void Apply ()
		{
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;

		public static void DrawTexture (Rect position, Texture image)
		{
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;

		public Bounds bounds {
			// Centred on the object's position and ignoring rotation and the sprite's pivot,
			// unlike Unity, whose bounds enclose the rotated sprite.
			get { return new Bounds (transform.position, sprite == null ? Vector3.zero : Vector3.Scale (sprite.size, transform.lossyScale)); }
		}
	}

	public class Animator : Behaviour
	{
		public string lastTrigger;
		readonly Dictionary<string, float> m_floats = new Dictionary<string, float> ();

		public void SetTrigger (string name)
		{
			lastTrigger = name;
		}

		public void SetFloat (string name, float value)
		{
			m_floats [name] = value;
		}

		public float GetFloat (string name)
		{
			float value;
			return m_floats.TryGetValue (name, out value) ? value : 0f;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			Host.Print ("audio: play " + clip);
		}

		public void Stop ()
		{
			isPlaying = false;
			Host.Print ("audio: stop " + clip);
		}

		public void PlayOneShot (AudioClip shot)
		{
			// Leaves isPlaying false, unlike Unity, where a one-shot sound counts as playing.
			Host.Print ("audio: one shot " + shot);
		}
	}

	/// <summary>
	/// Orthographic; the view's height is twice orthographicSize and its width follows the screen.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag ("MainCamera")) {
					Camera camera = go.GetComponent<Camera> ();
					if (camera != null && camera.enabled) {
						return camera;
					}
				}
				return null;
			}
		}

		public Vector3 ViewportToWorldPoint (Vector3 position)
		{
			float halfHeight = orthographicSize;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 center = transform.position;
			return new Vector3 (center.x + (position.x * 2 - 1) * halfWidth, center.y + (position.y * 2 - 1) * halfHeight, center.z + position.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return ViewportToWorldPoint (new Vector3 (position.x / Screen.width, position.y / Screen.height, position.z));
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		public float angularDrag = 0.05f;
		public float drag;
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);
	}
}
