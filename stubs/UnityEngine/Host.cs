// Plain stand-in of the Unity engine's player loop (not the engine): the example program and the
// tests drive the scripts through it. It loads scenes from a table of builders, runs frames, sends
// messages by name, moves bodies, reports box overlaps and holds the input, screen and language.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> ();
		public static readonly List<string> Lines = new List<string> ();
		public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode> ();
		public static Touch? Touch;
		public static SystemLanguage Language;
		public static bool HasQuit { get; internal set; }

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly Dictionary<int, string> layerNames = new Dictionary<int, string> ();
		internal static int screenWidth;
		internal static int screenHeight;
		internal static string pendingLevel;
		static readonly List<Object> s_toDestroy = new List<Object> ();
		static readonly List<(MonoBehaviour owner, string method, int frame)> s_invokes = new List<(MonoBehaviour, string, int)> ();
		static readonly List<(MonoBehaviour owner, IEnumerator routine)> s_coroutines = new List<(MonoBehaviour, IEnumerator)> ();
		static readonly HashSet<long> s_contacts = new HashSet<long> ();
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo> ();
		static bool s_building;

		static Host ()
		{
			Reset ();
		}

		/// <summary>
		/// Destroys every object, kept ones too, and sets input, screen, language, layers and time
		/// back; saved preferences are read again from their file.
		/// </summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects.ToArray ()) {
				MarkDestroyed (go);
			}
			s_toDestroy.Clear ();
			s_invokes.Clear ();
			s_coroutines.Clear ();
			s_contacts.Clear ();
			HeldKeys.Clear ();
			Lines.Clear ();
			Touch = null;
			HasQuit = false;
			pendingLevel = null;
			Time.frameCount = 0;
			Application.loadedLevelName = "";
			SetScreen (640, 960);
			string lang = Environment.GetEnvironmentVariable ("LANG");
			Language = lang != null && lang.StartsWith ("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
			layerNames.Clear ();
			layerNames [0] = "Default";
			PlayerPrefs.Reload ();
		}

		public static void SetScreen (int width, int height)
		{
			screenWidth = width;
			screenHeight = height;
		}

		public static void SetLayerName (int layer, string name)
		{
			layerNames [layer] = name;
		}

		public static Sprite MakeSprite (string name, float width = 1f, float height = 1f)
		{
			return new Sprite { name = name, size = new Vector2 (width, height) };
		}

		public static AudioClip MakeClip (string name)
		{
			return new AudioClip { name = name };
		}

		/// <summary>
		/// Takes an object and its children out of the scene: it gets no messages and is only
		/// copied by Instantiate.
		/// </summary>
		public static GameObject MakePrefab (GameObject go)
		{
			go.inScene = false;
			objects.Remove (go);
			foreach (Transform child in go.transform.children) {
				MakePrefab (child.gameObject);
			}
			return go;
		}

		public static GameObject[] Objects ()
		{
			return objects.FindAll (go => go.activeInHierarchy).ToArray ();
		}

		/// <summary>
		/// Sends a message to every active object, as the engine does with OnApplicationPause.
		/// </summary>
		public static void Broadcast (string method, object value)
		{
			foreach (GameObject go in Objects ()) {
				Dispatch (go, method, value);
			}
		}

		public static void Print (string line)
		{
			Lines.Add (line);
			Console.WriteLine (line);
		}

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad, builds the named scene, then wakes
		/// its active objects.
		/// </summary>
		public static void LoadScene (string name)
		{
			Action build;
			if (!Scenes.TryGetValue (name, out build)) {
				Debug.LogError ("Scene '" + name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in objects.ToArray ()) {
				if (!go.kept && (object)go.transform.parent == null) {
					DestroyNow (go);
				}
			}
			Application.loadedLevelName = name;
			s_building = true;
			try {
				build ();
			} finally {
				s_building = false;
			}
			foreach (GameObject go in objects.ToArray ()) {
				Awaken (go);
			}
		}

		public static void Run (float seconds)
		{
			for (int frames = Mathf.RoundToInt (seconds / Time.deltaTime); frames > 0 && !HasQuit; frames--) {
				Frame ();
			}
		}

		/// <summary>
		/// Starts, FixedUpdate, physics, Update, invokes and coroutines, LateUpdate, OnGUI, then the
		/// pending destroys and the pending scene load.
		/// </summary>
		public static void Frame ()
		{
			Time.frameCount++;
			foreach (MonoBehaviour behaviour in Live ()) {
				Start (behaviour);
			}
			// FixedUpdate runs exactly once per frame here, unlike Unity, which runs it as many
			// times as fixed time steps fit into the frame.
			Phase ("FixedUpdate");
			Physics ();
			Phase ("Update");
			foreach (var invoke in s_invokes.ToArray ()) {
				if (invoke.frame <= Time.frameCount) {
					s_invokes.Remove (invoke);
					if (!invoke.owner.destroyed) {
						Call (invoke.owner, invoke.method, null);
					}
				}
			}
			foreach (var coroutine in s_coroutines.ToArray ()) {
				if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy || !Step (coroutine.routine)) {
					s_coroutines.Remove (coroutine);
				}
			}
			Phase ("LateUpdate");
			Phase ("OnGUI");
			foreach (Object obj in s_toDestroy.ToArray ()) {
				DestroyNow (obj);
			}
			s_toDestroy.Clear ();
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene (level);
			}
		}

		static List<MonoBehaviour> Live ()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour> ();
			foreach (GameObject go in objects) {
				if (go.activeInHierarchy) {
					foreach (Component component in go.components) {
						if (component is MonoBehaviour behaviour && behaviour.enabled && behaviour.awoken) {
							live.Add (behaviour);
						}
					}
				}
			}
			return live;
		}

		static bool IsLive (MonoBehaviour behaviour)
		{
			return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		static void Start (MonoBehaviour behaviour)
		{
			if (!behaviour.started && IsLive (behaviour)) {
				behaviour.started = true;
				Call (behaviour, "Start", null);
			}
		}

		static void Phase (string method)
		{
			foreach (MonoBehaviour behaviour in Live ()) {
				Start (behaviour);
				if (IsLive (behaviour)) {
					Call (behaviour, method, null);
				}
			}
		}

		/// <summary>
		/// Moves each body by its velocity, then sends OnTriggerEnter2D to both boxes of each pair
		/// that begins to overlap, one of them with a Rigidbody2D.
		/// </summary>
		static void Physics ()
		{
			List<BoxCollider2D> boxes = new List<BoxCollider2D> ();
			foreach (GameObject go in objects.ToArray ()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				Rigidbody2D body = go.GetComponent<Rigidbody2D> ();
				if (body != null) {
					// Only velocity moves a body: gravityScale and drag are ignored and there is
					// no collision response, unlike Unity's 2D physics.
					go.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
				}
				BoxCollider2D box = go.GetComponent<BoxCollider2D> ();
				if (box != null && box.enabled) {
					boxes.Add (box);
				}
			}
			int count = boxes.Count;
			Vector3[] centers = new Vector3[count];
			Vector3[] sizes = new Vector3[count];
			bool[] moving = new bool[count];
			for (int i = 0; i < count; i++) {
				centers [i] = boxes [i].transform.position;
				sizes [i] = Vector3.Scale (boxes [i].size, boxes [i].transform.lossyScale);
				moving [i] = boxes [i].rigidbody2D != null;
			}
			for (int i = 0; i < count; i++) {
				for (int j = i + 1; j < count; j++) {
					if (!moving [i] && !moving [j]) {
						continue;
					}
					long key = ((long)boxes [i].id << 32) | (uint)boxes [j].id;
					// Boxes are compared unrotated and every overlap counts as a trigger, with no
					// isTrigger check, no collision messages and no OnTriggerStay2D or
					// OnTriggerExit2D, all of which Unity has.
					bool overlap = Math.Abs (centers [i].x - centers [j].x) * 2 < Math.Abs (sizes [i].x) + Math.Abs (sizes [j].x)
						&& Math.Abs (centers [i].y - centers [j].y) * 2 < Math.Abs (sizes [i].y) + Math.Abs (sizes [j].y);
					if (!overlap) {
						s_contacts.Remove (key);
					} else if (s_contacts.Add (key)) {
						Dispatch (boxes [i].gameObject, "OnTriggerEnter2D", boxes [j]);
						Dispatch (boxes [j].gameObject, "OnTriggerEnter2D", boxes [i]);
					}
				}
			}
		}

		internal static void Register (GameObject go)
		{
			go.inScene = true;
			objects.Add (go);
		}

		/// <summary>
		/// Calls Awake once on each behaviour of an active scene object and its children, unless a
		/// scene is being built.
		/// </summary>
		internal static void Awaken (GameObject go)
		{
			if (s_building || !go.inScene || !go.activeInHierarchy) {
				return;
			}
			foreach (Component component in go.components.ToArray ()) {
				if (component is MonoBehaviour behaviour && !behaviour.awoken && !behaviour.destroyed) {
					behaviour.awoken = true;
					Call (behaviour, "Awake", null);
				}
			}
			foreach (Transform child in go.transform.children.ToArray ()) {
				Awaken (child.gameObject);
			}
		}

		/// <summary>
		/// Calls a method by name on every behaviour of the object; false when none has it.
		/// </summary>
		internal static bool Dispatch (GameObject go, string method, object value)
		{
			bool received = false;
			foreach (Component component in go.components.ToArray ()) {
				if (component is MonoBehaviour behaviour && !behaviour.destroyed) {
					received |= Call (behaviour, method, value);
				}
			}
			return received;
		}

		/// <summary>
		/// Finds the method on the class or a base class, whatever its visibility; one without
		/// parameters is called even when a value is sent. An exception is logged.
		/// </summary>
		internal static bool Call (MonoBehaviour behaviour, string method, object value)
		{
			Type type = behaviour.GetType ();
			MethodInfo found;
			if (!s_methods.TryGetValue ((type, method), out found)) {
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					found = Array.Find (t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						m => m.Name == method && m.GetParameters ().Length <= 1);
				}
				s_methods [(type, method)] = found;
			}
			if (found == null) {
				return false;
			}
			try {
				ParameterInfo[] parameters = found.GetParameters ();
				found.Invoke (behaviour, parameters.Length == 0 ? null : new object[] { Convert (value, parameters [0].ParameterType) });
			} catch (TargetInvocationException e) {
				Debug.LogError (type.Name + "." + method + ": " + e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
			return true;
		}

		static object Convert (object value, Type type)
		{
			if (value is string text && type != typeof(string) && type != typeof(object)) {
				return System.Convert.ChangeType (text, type, CultureInfo.InvariantCulture);
			}
			return value == null && type.IsValueType ? Activator.CreateInstance (type) : value;
		}

		internal static void Invoke (MonoBehaviour owner, string method, float time)
		{
			// The delay is rounded to whole frames, at least one, whereas Unity waits the given
			// time in seconds.
			s_invokes.Add ((owner, method, Time.frameCount + Mathf.Max (1, Mathf.RoundToInt (time / Time.deltaTime))));
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			if (Step (routine)) {
				s_coroutines.Add ((owner, routine));
			}
		}

		static bool Step (IEnumerator routine)
		{
			try {
				// Whatever the routine yields is ignored, so each yield, a WaitForSeconds too,
				// pauses it one frame, unlike Unity.
				return routine.MoveNext ();
			} catch (Exception e) {
				Debug.LogError ("coroutine: " + e.GetType ().Name + ": " + e.Message);
				return false;
			}
		}

		internal static Object Instantiate (Object original)
		{
			GameObject source = original as GameObject;
			if ((object)source == null) {
				return original.ShallowCopy ();
			}
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			GameObject copy = CloneTree (source, null, copies);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields (pair.Key, pair.Value, copies);
				}
			}
			Awaken (copy);
			return copy;
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject (source.name) { tag = source.tag, layer = source.layer, active = source.active };
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.SetParent (parent);
			copies [source] = copy;
			copies [source.transform] = copy.transform;
			foreach (Component component in source.components) {
				if (!(component is Transform)) {
					copies [component] = copy.Attach ((Component)Activator.CreateInstance (component.GetType (), true));
				}
			}
			foreach (Transform child in source.transform.children) {
				CloneTree (child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		/// <summary>
		/// Copies the field values; references to objects inside the copied tree point at their
		/// copies.
		/// </summary>
		static void CopyFields (Object from, Object to, Dictionary<Object, Object> copies)
		{
			for (Type type = from.GetType (); type != typeof(Object); type = type.BaseType) {
				if (type == typeof(Component) || type == typeof(MonoBehaviour)) {
					continue;
				}
				// Every field is copied, private unserialized ones too, unlike Unity's
				// Instantiate, which copies only serialized fields.
				foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue (from);
					Object copied;
					if (value is Object reference && copies.TryGetValue (reference, out copied)) {
						value = copied;
					}
					field.SetValue (to, value);
				}
			}
		}

		internal static void Destroy (Object obj, bool immediate)
		{
			if ((object)obj == null) {
				return;
			}
			if (immediate) {
				DestroyNow (obj);
			} else {
				s_toDestroy.Add (obj);
			}
		}

		static void DestroyNow (Object obj)
		{
			if (obj.destroyed) {
				return;
			}
			GameObject go = obj as GameObject;
			if ((object)go == null) {
				obj.destroyed = true;
				Component component = obj as Component;
				if ((object)component != null) {
					component.gameObject.components.Remove (component);
				}
				return;
			}
			// Only OnDisable is sent here; unlike Unity, no OnDestroy follows.
			foreach (MonoBehaviour behaviour in go.GetComponentsInChildren<MonoBehaviour> ()) {
				if (behaviour.enabled && behaviour.awoken) {
					Call (behaviour, "OnDisable", null);
				}
			}
			go.transform.SetParent (null);
			MarkDestroyed (go);
		}

		static void MarkDestroyed (GameObject go)
		{
			go.destroyed = true;
			objects.Remove (go);
			foreach (Component component in go.components) {
				component.destroyed = true;
			}
			foreach (Transform child in go.transform.children) {
				MarkDestroyed (child.gameObject);
			}
		}
	}
}
