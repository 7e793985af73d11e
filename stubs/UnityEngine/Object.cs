// Plain stand-in of the Unity engine (not the engine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with only the members that the game's scripts call. Host drives them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		internal readonly int id = ++s_nextId;
		internal bool destroyed;
		string m_name;

		public virtual string name {
			get { return m_name; }
			set { m_name = value; }
		}

		/// <summary>
		/// A destroyed object compares equal to null, as in the engine.
		/// </summary>
		public static bool operator == (Object a, Object b)
		{
			bool aIsNull = (object)a == null || a.destroyed;
			bool bIsNull = (object)b == null || b.destroyed;
			if (aIsNull || bIsNull) {
				return aIsNull && bIsNull;
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object obj)
		{
			return obj != null;
		}

		public override bool Equals (object other)
		{
			// Uses reference equality, so a destroyed object does not Equals null here, whereas
			// Unity's Equals treats a destroyed object like null.
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode ()
		{
			return id;
		}

		public override string ToString ()
		{
			// Returns the name alone; Unity adds the type in brackets after it.
			return name;
		}

		internal Object ShallowCopy ()
		{
			return (Object)MemberwiseClone ();
		}

		public static Object Instantiate (Object original)
		{
			return Host.Instantiate (original);
		}

		public static void Destroy (Object obj)
		{
			Host.Destroy (obj, false);
		}

		public static void DestroyImmediate (Object obj)
		{
			Host.Destroy (obj, true);
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			// Climbs to the root and keeps that whole hierarchy, whereas Unity honours only root
			// objects or their components and merely warns for a child.
			while ((object)go.transform.parent != null) {
				go = go.transform.parent.gameObject;
			}
			go.kept = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return (T)FindObjectOfType (typeof(T));
		}

		public static Object FindObjectOfType (Type type)
		{
			foreach (GameObject go in Host.objects) {
				if (!go.activeInHierarchy) {
					continue;
				}
				foreach (Component component in go.components) {
					if (type.IsInstanceOfType (component)) {
						return component;
					}
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool kept;
		internal bool inScene;
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = (Transform)Attach (new Transform ());
			Host.Register (this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (value == active) {
				return;
			}
			MonoBehaviour[] disabled = value ? new MonoBehaviour[0] : GetComponentsInChildren<MonoBehaviour> ();
			active = value;
			foreach (MonoBehaviour behaviour in disabled) {
				if (behaviour.enabled && behaviour.awoken) {
					Host.Call (behaviour, "OnDisable", null);
				}
			}
			Host.Awaken (this);
		}

		public T GetComponent<T> ()
		{
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return default(T);
		}

		public T GetComponentInChildren<T> ()
		{
			T[] found = GetComponentsInChildren<T> ();
			return found.Length > 0 ? found [0] : default(T);
		}

		public T[] GetComponentsInChildren<T> ()
		{
			List<T> found = new List<T> ();
			Collect (found);
			return found.ToArray ();
		}

		void Collect<T> (List<T> found)
		{
			if (!activeInHierarchy) {
				return;
			}
			foreach (Component component in components) {
				if (component is T match) {
					found.Add (match);
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Collect (found);
			}
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			Component component = Attach ((Component)Activator.CreateInstance (type, true));
			Host.Awaken (this);
			return component;
		}

		internal Component Attach (Component component)
		{
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public void SendMessage (string methodName, object value = null)
		{
			if (!Host.Dispatch (this, methodName, value)) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver on " + name + "!");
			}
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			// An undefined tag just finds nothing here, giving an empty array or, from
			// FindGameObjectWithTag, null; Unity throws instead.
			return Host.objects.FindAll (go => go.tag == tag && go.activeInHierarchy).ToArray ();
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			GameObject[] found = FindGameObjectsWithTag (tag);
			return found.Length > 0 ? found [0] : null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D> (); }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return gameObject.GetComponentsInChildren<T> ();
		}

		public void SendMessage (string methodName, object value = null)
		{
			gameObject.SendMessage (methodName, value);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field, so changing it calls neither OnEnable nor OnDisable, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			Host.Invoke (this, methodName, time);
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Host.StartCoroutine (this, routine);
			return new Coroutine ();
		}
	}

	/// <summary>
	/// Local values are kept; world values follow the parent chain.
	/// </summary>
	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform m_parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// Setting the parent keeps the world position, rotation and scale.
		/// </summary>
		public Transform parent {
			get { return m_parent; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				SetParent (value);
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = (object)m_parent == null ? Vector3.one : m_parent.lossyScale;
				localScale = new Vector3 (worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
			}
		}

		internal void SetParent (Transform value)
		{
			if ((object)m_parent != null) {
				m_parent.children.Remove (this);
			}
			m_parent = value;
			if ((object)value != null) {
				value.children.Add (this);
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public Vector3 lossyScale {
			get { return (object)m_parent == null ? localScale : Vector3.Scale (m_parent.lossyScale, localScale); }
		}

		public Quaternion rotation {
			get { return (object)m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = (object)m_parent == null ? value : Quaternion.Inverse (m_parent.rotation) * value; }
		}

		public Vector3 position {
			get { return (object)m_parent == null ? localPosition : m_parent.position + m_parent.rotation * Vector3.Scale (m_parent.lossyScale, localPosition); }
			set {
				if ((object)m_parent == null) {
					localPosition = value;
					return;
				}
				Vector3 local = Quaternion.Inverse (m_parent.rotation) * (value - m_parent.position);
				Vector3 scale = m_parent.lossyScale;
				localPosition = new Vector3 (local.x / scale.x, local.y / scale.y, local.z / scale.z);
			}
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value.x, value.y, value.z); }
		}
	}
}
