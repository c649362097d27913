// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): a plain object tree that runs the scripts' Awake, Start, Update and
// coroutines through Player.Frame. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other)
		{
			if (other == null) return IsNull(this);
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Unity writes the full type name in brackets, such as "UnityEngine.GameObject"; this stub
		/// writes only the short name, such as "GameObject".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original)
		{
			return Player.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Player.Clone(original, position, rotation);
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj)) Player.QueueDestroy(obj, Time.time + t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj)) Player.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.transform.root.gameObject.persistent = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		internal bool isAsset;
		private bool active = true;
		private readonly Transform trans;

		public string tag = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			trans = new Transform();
			trans.gameObject = this;
			lock (Player.sync) components.Add(trans);
			if (!asset) Player.Register(this);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
		}
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>Activates or deactivates the object; components that become active get their Awake and OnEnable.</summary>
		public void SetActive(bool value)
		{
			if (active == value) return;
			var before = Player.ActiveBehaviours(this);
			active = value;
			Player.ActivationChanged(this, before);
		}

		internal void SetActiveQuietly(bool value) { active = value; }

		public void SetActiveRecursively(bool state)
		{
			var before = Player.ActiveBehaviours(this);
			foreach (Transform t in trans.SelfAndDescendants()) t.gameObject.active = state;
			Player.ActivationChanged(this, before);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			lock (Player.sync) components.Add(c);
			if (activeInHierarchy) Player.Enable(c as MonoBehaviour);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			lock (Player.sync)
				foreach (Component c in components)
					if (c is T && !c.destroyed) return c as T;
			return null;
		}

		internal Component[] Components()
		{
			lock (Player.sync) return components.Where(c => !c.destroyed).ToArray();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			var found = new List<T>();
			foreach (Transform t in trans.SelfAndDescendants())
				if (t.gameObject.activeInHierarchy)
					found.AddRange(t.gameObject.Components().OfType<T>());
			return found.ToArray();
		}

		/// <summary>Calls the named method on every component of this object; a missing method is ignored.</summary>
		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>
		/// When no component has the method, Unity's default SendMessage logs an error. This stub
		/// says nothing and goes on to the next component.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in Components()) Player.Call(c, methodName, value);
		}

		/// <summary>Finds an active object by name, or by a path from a root ("a/b/c").</summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in Player.Objects())
				{
					if (root.trans.parent != null || root.name != parts[0] || !root.activeInHierarchy) continue;
					Transform t = root.trans.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Player.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag gives an empty array in this stub. Unity throws a UnityException
			// when the tag is not defined in its tag manager.
			return Player.Objects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		internal void SetEnabledQuietly(bool value) { isEnabled = value; }

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb == null || gameObject == null || !gameObject.activeInHierarchy) return;
				if (value) Player.Enable(mb); else Player.Call(mb, "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the routine to its first yield now, then once a frame through Player.Frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Player.StartRoutine(this, routine);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				lock (Player.sync)
				{
					if (parentTransform != null) parentTransform.children.Remove(this);
					parentTransform = value;
					if (value != null) value.children.Add(this);
				}
				localPosition = value == null ? pos : value.InverseTransformPoint(pos);
				localRotation = value == null ? rot : Quaternion.Inverse(value.rotation) * rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}

		internal void SetParentQuietly(Transform value)
		{
			lock (Player.sync) { parentTransform = value; value.children.Add(this); }
		}

		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { lock (Player.sync) return children.Count; } }
		public int GetChildCount() { return childCount; }
		public Transform GetChild(int index) { lock (Player.sync) return children[index]; }

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		/// <summary>Finds a child by name or by a path of names, active or not; an empty path is this transform, as in Unity.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			if (name.Length == 0) return t;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				lock (Player.sync) next = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator()
		{
			lock (Player.sync) return children.ToArray().GetEnumerator();
		}

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			Transform[] kids;
			lock (Player.sync) kids = children.ToArray();
			foreach (Transform c in kids)
				foreach (Transform d in c.SelfAndDescendants()) yield return d;
		}
	}
}
