// Stand-in for the Unity engine (UnityEngine), not Unity itself: no renderer, no physics and no audio
// output. This file: the player loop that Unity would run (Engine), and Host, the stand-in's own
// surface for what plays the host's part (the start and the tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		// Everything that Debug.Log and the stand-ins print, in order.
		public static readonly List<string> Log = new List<string>();
		public static bool Echo = true;

		public static void Scene(string name, Action build) { Engine.scenes[name] = build; }
		public static void Load(string name) { Engine.Load(name); }

		public static void Frames(int count) { for (int n = 0; n < count; n++) Engine.Frame(); }
		public static void Seconds(float seconds) { Frames((int)Math.Ceiling(seconds * 60f)); }

		// A press or a release of the screen at a screen point, seen by Input in the next frame.
		public static void Press(float x, float y) { Input.mousePosition = new Vector3(x, y, 0f); Input.down = true; Engine.Frame(); }
		public static void Release(float x, float y) { Input.mousePosition = new Vector3(x, y, 0f); Input.up = true; Engine.Frame(); }
		public static void Tap(float x, float y) { Press(x, y); Release(x, y); }

		// Clicks the OnGUI button with this label in the next frame.
		public static void ClickGUI(string label) { GUI.clicked = label; Engine.Frame(); }

		// The contacts that the engine's physics would report, to both objects.
		public static void Trigger(GameObject a, GameObject b) { Contact(a, b, "OnTriggerEnter2D", b.GetComponent<Collider2D>(), a.GetComponent<Collider2D>()); }
		public static void Collide(GameObject a, GameObject b) { Contact(a, b, "OnCollisionEnter2D", new Collision2D { transform = b.transform }, new Collision2D { transform = a.transform }); }

		static void Contact(GameObject a, GameObject b, string message, object toA, object toB)
		{
			if (!Touchable(a) || !Touchable(b)) return;
			Engine.Send(a, message, toA);
			Engine.Send(b, message, toB);
		}

		static bool Touchable(GameObject go) { return go && go.activeInHierarchy && go.GetComponent<Collider2D>() && go.GetComponent<Collider2D>().enabled; }

		public static void Background()
		{
			foreach (var go in Engine.objects.ToArray()) if (go.activeInHierarchy) Engine.Send(go, "OnApplicationPause", true);
		}

		public static bool Internet
		{
			set { Application.internetReachability = value ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		// Marks an object of a scene as a prefab: inactive, and cloned active by Instantiate.
		public static GameObject Prefab(GameObject go) { go.prefab = true; go.active = false; return go; }

		// Destroys every object, the persistent ones too, and starts the engine afresh with saved
		// data under dataPath.
		public static void Reset(string dataPath)
		{
			foreach (var go in Engine.objects.ToArray()) Engine.Kill(go);
			Engine.timers.Clear();
			Engine.routines.Clear();
			Engine.doomed.Clear();
			Engine.pendingLevel = null;
			Time.time = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Application.loadedLevelName = "";
			Application.persistentDataPath = dataPath;
			System.IO.Directory.CreateDirectory(dataPath);
			Internet = true;
			AudioListener.pause = false;
			Random.source = new System.Random(1);
			Social.localUser = new LocalUser();
			Social.achievements.Clear();
			Social.scores.Clear();
			FB.LogOut();
			Log.Clear();
		}
	}

	internal static class Engine
	{
		internal sealed class Timer { public MonoBehaviour owner; public string method; public float due, rate; }
		internal sealed class Routine { public MonoBehaviour owner; public IEnumerator body; public float until; public int frame; public bool endOfFrame; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingLevel;
		static bool loading;
		static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

		// Calls a method by name, private ones too, as Unity's messages do; absent ones are skipped.
		internal static object Call(object target, string name, params object[] args)
		{
			var key = Tuple.Create(target.GetType(), name, args.Length);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (var type = target.GetType(); type != null && method == null; type = type.BaseType)
					method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				methods[key] = method;
			}
			if (method == null) return null;
			try { return method.Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		internal static void Send(GameObject go, string message, object arg)
		{
			foreach (var b in go.components.OfType<MonoBehaviour>().ToArray()) if (b) Call(b, message, arg);
		}

		internal static GameObject Root(Object o)
		{
			var go = o as GameObject ?? ((Component)o).gameObject;
			while (!ReferenceEquals(go.transform.parent, null)) go = go.transform.parent.gameObject;
			return go;
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			return new[] { go }.Concat(go.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));
		}

		// Awake runs once, when the object is first active; while a scene is built it waits until
		// all of the scene's objects are made.
		internal static void Awaken(GameObject go)
		{
			if (loading) return;
			foreach (var o in Tree(go))
				foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
					if (!b.awoken && o.activeInHierarchy)
					{
						b.awoken = true;
						Call(b, "Awake");
					}
		}

		internal static GameObject Clone(GameObject source, Transform parent, bool activate)
		{
			var go = new GameObject(source.name) { tag = source.tag, active = source.active || activate };
			go.transform.position = source.transform.position;
			go.transform.localScale = source.transform.localScale;
			go.transform.parent = parent;
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				var copy = go.Attach(c.Copy());
				var b = copy as MonoBehaviour;
				if (b != null) b.awoken = b.started = false;
			}
			foreach (var child in source.transform.children) Clone(child.gameObject, go.transform, false);
			return go;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void Kill(Object obj)
		{
			if (!obj) return;
			var go = obj as GameObject;
			if (ReferenceEquals(go, null))
			{
				obj.destroyed = true;
				var c = obj as Component;
				if (!ReferenceEquals(c, null)) c.gameObject.components.Remove(c);
				return;
			}
			foreach (var child in go.transform.children.ToArray()) Kill(child.gameObject);
			foreach (var b in go.components.OfType<MonoBehaviour>().ToArray()) if (b.awoken) Call(b, "OnDestroy");
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}

		internal static void Load(string name)
		{
			pendingLevel = null;
			foreach (var go in objects.ToArray()) if (!Root(go).persistent) Kill(go);
			Application.loadedLevelName = name;
			int first = objects.Count;
			loading = true;
			try { scenes[name](); }
			finally { loading = false; }
			foreach (var go in objects.Skip(first).ToArray()) Awaken(go);
			Reap();
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
			return new Coroutine();
		}

		// Runs a coroutine to its next yield and notes what it waits for.
		static bool Step(Routine r)
		{
			if (!r.body.MoveNext()) return false;
			var wait = r.body.Current as WaitForSeconds;
			r.until = wait == null ? 0f : Time.time + wait.seconds;
			r.endOfFrame = r.body.Current is WaitForEndOfFrame;
			r.frame = Time.frameCount;
			return true;
		}

		static void Resume(bool endOfFrame)
		{
			foreach (var r in routines.ToArray())
			{
				if (!r.owner) routines.Remove(r);
				else if (r.endOfFrame == endOfFrame && (endOfFrame || (r.frame < Time.frameCount && Time.time >= r.until)))
					if (!Step(r)) routines.Remove(r);
			}
		}

		static void RunTimers()
		{
			foreach (var t in timers.ToArray())
			{
				if (!timers.Contains(t) || Time.time < t.due) continue;
				if (t.rate < 0f || !t.owner) timers.Remove(t);
				else t.due += t.rate;
				if (t.owner) Call(t.owner, t.method);
			}
		}

		static void Reap()
		{
			foreach (var d in doomed.ToArray())
				if (d.Value <= Time.time)
				{
					doomed.Remove(d);
					Kill(d.Key);
				}
		}

		static MonoBehaviour[] Behaviours()
		{
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
		}

		static void Each(string message)
		{
			foreach (var b in Behaviours()) if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, message);
		}

		// One frame of Unity's player loop at 60 frames a second, in scaled time.
		internal static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			foreach (var b in Behaviours())
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start");
				}
			Each("Update");
			Resume(false);
			RunTimers();
			Each("LateUpdate");
			Each("OnGUI");
			Resume(true);
			Reap();
			Input.down = Input.up = false;
			GUI.clicked = null;
			if (pendingLevel != null) Load(pendingLevel);
		}
	}
}
