// Stand-in for the Unity engine's player loop: object registry, cloning, Awake/Start/Update order,
// Invoke timers, coroutines, destroys and scene loads. The host drives it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		class Timer { public float due; public Object owner; public Action action; }
		static List<Timer> timers = new List<Timer>();
		static List<Object> pendingDestroy = new List<Object>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pendingScene;

		/// <summary>Above zero while the host builds prefabs: those objects stay outside the scene.</summary>
		public static int prefabMode;
		public static bool building;
		public static string sceneName = "";
		public static Action<string> log = Console.WriteLine;
		public static List<string> guiLabels = new List<string>();
		public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static void Log(string line) { log(line); }

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }
		public static void RegisterPrefab(GameObject prefab) { prefabs[prefab.name] = prefab; }
		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed); } }

		internal static void Register(GameObject go) { go.inScene = true; objects.Add(go); }

		public static void LoadScene(string name) { pendingScene = name; }

		internal static GameObject Clone(GameObject source)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
			{
				if (!(pair.Key is Component from) || from is Transform) continue;
				foreach (FieldInfo f in CopiedFields(from.GetType()))
					f.SetValue(pair.Value, Remap(f.GetValue(from), map));
			}
			if (copy.inScene) foreach (var pair in map) if (pair.Value is Component c) c.EngineCreated();
			if (copy.inScene && copy.activeInHierarchy && !building) AwakenTree(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, source.transform is RectTransform);
			map[source] = go;
			map[source.transform] = go.transform;
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfField = source.activeSelfField;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localAngle = source.transform.localAngle;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children.ToArray()) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static IEnumerable<FieldInfo> CopiedFields(Type t)
		{
			Assembly stubs = typeof(Engine).Assembly;
			if (typeof(Behaviour).IsAssignableFrom(t)) yield return typeof(Behaviour).GetField("enabled");
			for (; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (t.Assembly == stubs || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
		}

		/// <summary>
		/// Only Unity objects inside the copied tree and generic lists are remapped. Arrays,
		/// dictionaries and other references end up shared with the source, whereas Unity gives a
		/// clone its own copy of serialized arrays and leaves unserialized fields at their
		/// defaults.
		/// </summary>
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		internal static void Awaken(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			c.EngineAwake();
			if (c is MonoBehaviour) CallByName((MonoBehaviour)c, "Awake", false);
		}

		internal static void AwakenTree(GameObject go)
		{
			if (!go.activeInHierarchy || go.destroyed) return;
			foreach (Component c in go.components.ToArray()) Awaken(c);
			foreach (Transform child in go.transform.children.ToArray()) AwakenTree(child.gameObject);
		}

		internal static void StopCoroutinesIn(GameObject go)
		{
			// The go argument is ignored: every coroutine whose owner is inactive in the hierarchy
			// is dropped.
			coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			MethodInfo m = null;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name);
			return methods[(type, name)] = m;
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (Exception e) { LogException(e); }
			return null;
		}

		public static void LogException(Exception e)
		{
			// Only the first stack-trace line is logged, unlike Unity, which logs the whole trace.
			string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Log("Exception: " + e.GetType().Name + ": " + e.Message + " " + at);
		}

		internal static void CallByName(MonoBehaviour b, string name, bool required = true)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m != null) Call(b, m, null);
			else if (required) Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + name + " couldn't be called.");
		}

		/// <summary>Sends a message by name to every enabled MonoBehaviour on an active object.</summary>
		public static void Broadcast(string name, params object[] args)
		{
			foreach (MonoBehaviour b in Live().ToArray())
			{
				MethodInfo m = FindMethod(b.GetType(), name);
				if (m != null && !b.destroyed) Call(b, m, m.GetParameters().Length == 0 ? null : args);
			}
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour b && b.enabled && b.awoken && !b.destroyed) yield return b;
		}

		internal static void Schedule(float delay, Object owner, Action action)
		{
			timers.Add(new Timer { due = Time.time + delay, owner = owner, action = action });
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (t <= 0) pendingDestroy.Add(obj);
			else Schedule(t, null, () => pendingDestroy.Add(obj));
		}

		internal static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more) { coroutines.Remove(co); return; }
			// Any yield other than WaitForSeconds resumes on the next frame, so a yielded nested
			// coroutine or WaitForEndOfFrame is not waited for as it would be in Unity.
			co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time + 1e-4f;
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Live().ToArray())
			{
				if (!b.started || b.destroyed || !b.gameObject.activeInHierarchy) continue;
				MethodInfo m = FindMethod(b.GetType(), message);
				if (m != null) Call(b, m, null);
			}
		}

		/// <summary>Runs one frame in the order of the design's frame list.</summary>
		public static void Step()
		{
			Time.frameCount++;
			Time.deltaTime = Time.frameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live().ToArray())
				if (!b.started && !b.destroyed) { b.started = true; CallByName(b, "Start", false); }
			PhotonNetwork.ReceiveMessages();
			// FixedUpdate and the physics step run exactly once per frame with the frame's
			// deltaTime, unlike Unity's fixed timestep, which may run them zero or several times
			// in a frame.
			Each("FixedUpdate");
			Physics2D.Step(Time.deltaTime);
			Each("Update");
			foreach (Timer t in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToArray())
			{
				timers.Remove(t);
				if (t.owner is null || t.owner) t.action();
			}
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.owner.destroyed && co.owner.gameObject.activeInHierarchy && co.resumeAt <= Time.time) Advance(co);
				else if (co.owner.destroyed) coroutines.Remove(co);
			guiLabels.Clear();
			// OnGUI runs once per frame here, whereas Unity calls it for each GUI event, which
			// means at least once for layout and once for repaint.
			Each("OnGUI");
			foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
			pendingDestroy.Clear();
			objects.RemoveAll(g => g.destroyed);
			if (pendingScene != null) LoadPending();
			// Last, so objects made as a scene loads go out with the state they were given.
			PhotonNetwork.SendSerialized();
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				go.transform.parentField?.children.Remove(go.transform);
				go.transform.parentField = null;
				MarkDestroyed(go);
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		static void LoadPending()
		{
			string name = pendingScene;
			pendingScene = null;
			if (!scenes.TryGetValue(name, out Action builder))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.keep) DestroyNow(g);
			objects.RemoveAll(g => g.destroyed);
			timers.RemoveAll(t => !(t.owner is null) && !t.owner);
			PhotonNetwork.SceneLoading();
			building = true;
			try { builder(); }
			finally { building = false; }
			sceneName = name;
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null) AwakenTree(g);
			PhotonNetwork.SceneLoaded();
		}
	}
}
