// Stand-in for the Unity player loop: the one public entry, Player.Frame, runs due Starts, every
// active behaviour's Update, the coroutines, then end-of-frame destroys and level loads. The
// object lists are guarded by one lock, as ConnectServer's socket threads read them too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		internal static readonly object sync = new object();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static string pendingLevel;

		/// <summary>Exceptions thrown by scripts' messages and coroutines, logged as Unity logs them.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>What TextEditor.Copy put on the clipboard.</summary>
		public static string Clipboard;

		/// <summary>
		/// Builds the objects of the level being loaded (scenes are not written here), called once the
		/// old level's objects are gone and before OnLevelWasLoaded, as a level's own objects are there by
		/// then in Unity. Tests set it.
		/// </summary>
		public static Action<string> LevelContent;

		/// <summary>Holds a key down for the next frame, as the keyboard would.</summary>
		public static void PressKey(KeyCode key) { lock (sync) keysDown.Add(key); }

		/// <summary>Unloads everything: every object, coroutine, key and preference, as a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Objects()) if (go.transform.parent == null) DestroyNow(go);
			lock (sync) { routines.Clear(); doomed.Clear(); keysDown.Clear(); Errors.Clear(); }
			PlayerPrefs.DeleteAll();
			Resources.Clear();
			pendingLevel = null;
			LevelContent = null;
			Application.loadedLevelName = null;
			Time.timeScale = 1f;
		}

		internal static void Register(GameObject go) { lock (sync) objects.Add(go); }

		/// <summary>Takes an object tree out of the scene, as an asset.</summary>
		internal static void Unregister(GameObject go)
		{
			lock (sync) foreach (Transform t in go.transform.SelfAndDescendants()) objects.Remove(t.gameObject);
		}

		internal static GameObject[] Objects() { lock (sync) return objects.Where(g => !g.destroyed).ToArray(); }

		/// <summary>Runs one frame of deltaTime seconds.</summary>
		public static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			foreach (MonoBehaviour mb in Running()) if (!mb.started && Live(mb)) { mb.started = true; Call(mb, "Start", null); }
			foreach (MonoBehaviour mb in Running()) if (mb.started && Live(mb)) Call(mb, "Update", null);
			Routine[] due;
			lock (sync) due = routines.ToArray();
			foreach (Routine r in due) r.Step();
			lock (sync) { routines.RemoveAll(r => r.done); keysDown.Clear(); }
			EndOfFrame();
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		static IEnumerable<MonoBehaviour> Running()
		{
			return Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.Components().OfType<MonoBehaviour>())
				.Where(mb => mb.enabled).ToArray();
		}

		static void EndOfFrame()
		{
			KeyValuePair<Object, float>[] now;
			lock (sync)
			{
				now = doomed.Where(d => d.Value <= Time.time).ToArray();
				doomed.RemoveAll(d => d.Value <= Time.time);
			}
			foreach (var d in now) if (!d.Key.destroyed) DestroyNow(d.Key);
			string level = pendingLevel;
			pendingLevel = null;
			if (level == null) return;
			foreach (GameObject go in Objects())
				if (go.transform.parent == null && !go.persistent) DestroyNow(go);
			Application.loadedLevelName = level;
			if (LevelContent != null) LevelContent(level);
			foreach (GameObject go in Objects())
				foreach (Component c in go.Components()) Call(c, "OnLevelWasLoaded", Application.LevelIndex(level));
		}

		internal static void QueueDestroy(Object obj, float when)
		{
			lock (sync) doomed.Add(new KeyValuePair<Object, float>(obj, when));
		}

		internal static void DestroyNow(Object obj)
		{
			Component comp = obj as Component;
			if (comp != null)
			{
				// Unity logs an error when asked to destroy a Transform component. This stub
				// returns and does nothing.
				if (comp is Transform) return;
				if (comp is MonoBehaviour && comp.gameObject.activeInHierarchy && ((MonoBehaviour)comp).enabled) Call(comp, "OnDisable", null);
				Call(comp, "OnDestroy", null);
				comp.destroyed = true;
				lock (sync) comp.gameObject.components.Remove(comp);
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null) { obj.destroyed = true; return; }
			Transform[] tree = go.transform.SelfAndDescendants().ToArray();
			foreach (MonoBehaviour mb in ActiveBehaviours(go)) Call(mb, "OnDisable", null);
			foreach (Transform t in tree)
				foreach (Component c in t.gameObject.Components()) if (!(c is Transform)) Call(c, "OnDestroy", null);
			go.transform.parent = null;
			lock (sync)
				foreach (Transform t in tree)
				{
					t.gameObject.destroyed = true;
					foreach (Component c in t.gameObject.components) c.destroyed = true;
					objects.Remove(t.gameObject);
				}
		}

		internal static HashSet<MonoBehaviour> ActiveBehaviours(GameObject go)
		{
			var set = new HashSet<MonoBehaviour>();
			foreach (Transform t in go.transform.SelfAndDescendants())
				if (t.gameObject.activeInHierarchy)
					foreach (MonoBehaviour mb in t.gameObject.Components().OfType<MonoBehaviour>()) set.Add(mb);
			return set;
		}

		internal static void ActivationChanged(GameObject go, HashSet<MonoBehaviour> before)
		{
			HashSet<MonoBehaviour> after = ActiveBehaviours(go);
			foreach (MonoBehaviour mb in before) if (!after.Contains(mb) && mb.enabled && mb.awoken) Call(mb, "OnDisable", null);
			foreach (MonoBehaviour mb in after) if (!before.Contains(mb)) Enable(mb);
		}

		/// <summary>Awake once, then OnEnable, for a behaviour on an active object.</summary>
		internal static void Enable(MonoBehaviour mb)
		{
			if (mb == null) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
			if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable", null);
		}

		/// <summary>Invokes a method by name (public or not, no parameter or one), as Unity's messages do; a missing one is ignored.</summary>
		internal static void Call(Component target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return;
			try
			{
				object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
				IEnumerator routine = result as IEnumerator;
				if (routine != null) StartRoutine((MonoBehaviour)target, routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			catch (ArgumentException e) { Report(e); }
		}

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			lock (sync)
			{
				MethodInfo m;
				if (methods.TryGetValue(key, out m)) return m;
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1)
						.OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
				methods[key] = m;
				return m;
			}
		}

		internal static void Report(Exception e)
		{
			lock (sync) Errors.Add(e);
			Debug.LogError(e.ToString());
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner, body = routine, handle = new Coroutine() };
			r.Step();
			if (!r.done) lock (sync) routines.Add(r);
			return r.handle;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public Coroutine handle;
			public bool done;
			bool started;
			int frame;

			/// <summary>Resumes the routine at most once a frame, when what it waits for is ready.</summary>
			public void Step()
			{
				if (done || (started && frame == Time.frameCount)) return;
				if (owner.destroyed || !owner.gameObject.activeInHierarchy) { Finish(); return; }
				if (started && !Ready(body.Current)) return;
				started = true;
				frame = Time.frameCount;
				try
				{
					if (!body.MoveNext()) Finish();
				}
				catch (Exception e) { Report(e); Finish(); }
			}

			void Finish() { done = true; handle.isDone = true; }

			static bool Ready(object wait)
			{
				if (wait is WaitForSeconds) return Time.time >= ((WaitForSeconds)wait).until;
				if (wait is WWW) return ((WWW)wait).isDone;
				if (wait is Coroutine) return ((Coroutine)wait).isDone;
				if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
				// Any other yielded value resumes the routine on the next frame, including null
				// and WaitForEndOfFrame. Unity resumes a WaitForEndOfFrame at the end of the same
				// frame.
				return true;
			}
		}

		/// <summary>Copies an object tree with its components' fields; references inside the tree point at the copies.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			foreach (var pair in map)
			{
				GameObject go = pair.Value as GameObject;
				if (go != null && go.activeInHierarchy)
					foreach (MonoBehaviour mb in go.Components().OfType<MonoBehaviour>()) Enable(mb);
			}
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.SetActiveQuietly(source.activeSelf);
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.SetParentQuietly(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.Components())
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = go;
				lock (sync) go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Behaviour b = from as Behaviour;
			if (b != null) ((Behaviour)to).SetEnabledQuietly(b.enabled);
			bool stub = from.GetType().Assembly == typeof(Player).Assembly;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Only the public fields of script types are copied. A private
					// [SerializeField] field of a script therefore keeps its default in the clone,
					// where Unity would copy it. A public [NonSerialized] field is copied here,
					// where Unity would leave it at its default.
					if (!(f.IsPublic || stub) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object v = f.GetValue(from);
					if (v is Object) v = Remap((Object)v, map);
					else if (v is Array) v = RemapArray((Array)v, map);
					else if (v is IList && f.FieldType.IsGenericType)
					{
						IList list = (IList)Activator.CreateInstance(f.FieldType);
						foreach (object o in (IList)v) list.Add(o is Object ? Remap((Object)o, map) : o);
						v = list;
					}
					else if (v is ICollection && !stub) continue;
					// A field holding a plain class instance is copied by reference, so the
					// original and the clone share that instance. Unity copies a [Serializable]
					// class field by value.
					f.SetValue(to, v);
				}
		}

		static Object Remap(Object o, Dictionary<Object, Object> map)
		{
			Object mapped;
			return !ReferenceEquals(o, null) && map.TryGetValue(o, out mapped) ? mapped : o;
		}

		static Array RemapArray(Array a, Dictionary<Object, Object> map)
		{
			Array copy = (Array)a.Clone();
			for (int i = 0; i < copy.Length; i++)
			{
				Object o = copy.GetValue(i) as Object;
				if (!ReferenceEquals(o, null)) copy.SetValue(Remap(o, map), i);
			}
			return copy;
		}
	}
}
