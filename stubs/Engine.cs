// Stand-in for the Unity engine's player loop and scene manager: the host registers scene builders,
// loads scenes and runs frames here; scripts' messages are found by name as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		const float FixedStep = 0.02f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int sceneIndex = -1, pendingScene = -1, frameCount;
		static bool inFrame;
		static float fixedTime;

		/// <summary>Everything printed since the last Reset: logs, scene loads, sounds, URLs, ads, exceptions.</summary>
		public static readonly List<string> Lines = new List<string>();
		/// <summary>What OnGUI drew in the last frame.</summary>
		public static readonly List<string> Gui = new List<string>();
		public static bool Echo = true;
		public static bool HasQuit;

		public static int LoadedLevel { get { return sceneIndex; } }
		public static string LoadedLevelName { get { return sceneIndex < 0 ? null : scenes[sceneIndex].Key; } }
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		public static void Print(string line)
		{
			Lines.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		/// <summary>Drops every scene, object, timer and input, and reads PlayerPrefs afresh.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) DestroyObject(g);
			objects = new List<GameObject>();
			routines.Clear(); invokes.Clear(); scenes.Clear(); Lines.Clear(); Gui.Clear();
			sceneIndex = pendingScene = -1;
			frameCount = 0; fixedTime = 0; HasQuit = false;
			Time.Reset(); Input.Reset(); PlayerPrefs.Reset(); Random.Reset();
		}

		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		internal static void RequestLoad(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) { scenes.Add(new KeyValuePair<string, Action>(name, null)); index = scenes.Count - 1; }
			RequestLoad(index);
		}

		internal static void RequestLoad(int index)
		{
			pendingScene = index;
			if (!inFrame) LoadPending();
		}

		static void LoadPending()
		{
			int index = pendingScene;
			pendingScene = -1;
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) DestroyObject(g);
			objects = new List<GameObject>();
			routines.Clear(); invokes.Clear();
			sceneIndex = index;
			Time.levelLoadTime = Time.time;
			Print("scene " + scenes[index].Key);
			building = true;
			try { if (scenes[index].Value != null) scenes[index].Value(); }
			finally { building = false; }
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Activate(g);
		}

		/// <summary>Makes a template object kept out of the scene, as a prefab asset is.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject g = new GameObject(name);
			objects.Remove(g);
			g.isPrefab = true;
			return g;
		}

		/// <summary>One frame: Start, fixed steps, Update, coroutines, invokes, OnGUI, then a pending load.</summary>
		public static void Frame()
		{
			inFrame = true;
			frameCount++;
			// Each frame advances time by exactly FrameTime, a steady 30 frames a second, where
			// Unity's frame time varies with how long each frame takes.
			Time.Advance(FrameTime);
			foreach (Component c in AllComponents())
			{
				if (c.started || !c.Live || !c.awoken) continue;
				c.started = true;
				IEnumerator routine = Send(c, "Start") as IEnumerator;
				if (routine != null) StartRoutine((MonoBehaviour)c, routine);
			}
			float frameDelta = Time.deltaTime;
			fixedTime += frameDelta;
			while (fixedTime >= FixedStep - 1e-5f)
			{
				fixedTime -= FixedStep;
				Time.deltaTime = FixedStep;
				Broadcast("FixedUpdate");
			}
			Time.deltaTime = frameDelta;
			// This frame broadcasts no LateUpdate, where Unity calls it after Update every frame.
			Broadcast("Update");
			RunRoutines();
			RunInvokes();
			Gui.Clear();
			// OnGUI is sent once a frame here; Unity may call it several times a frame, once per
			// GUI event such as layout and repaint.
			Broadcast("OnGUI");
			Input.EndFrame();
			inFrame = false;
			if (pendingScene >= 0) LoadPending();
		}

		static List<Component> AllComponents()
		{
			List<Component> all = new List<Component>();
			foreach (GameObject g in objects.ToArray()) all.AddRange(g.components);
			return all;
		}

		static void Broadcast(string message)
		{
			foreach (Component c in AllComponents()) if (c.started && c.Live) Send(c, message);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a message by name if the component has it; an exception is printed and play goes on.</summary>
		internal static object Send(Component c, string message)
		{
			MethodInfo m = Method(c.GetType(), message);
			if (m == null) return null;
			try { return m.Invoke(c, null); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		public static void Report(Exception e)
		{
			string where = "";
			StackFrame[] frames = new StackTrace(e).GetFrames();
			if (frames != null && frames.Length > 0 && frames[0].GetMethod() != null)
				where = " at " + frames[0].GetMethod().DeclaringType.Name + "." + frames[0].GetMethod().Name;
			Print("exception " + e.GetType().Name + ": " + e.Message + where);
		}

		internal static void Wake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake");
			}
			if (c.IsEnabled && c.go.activeInHierarchy) Send(c, "OnEnable");
		}

		/// <summary>The object and all below it.</summary>
		static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			Collect(root, list);
			return list;
		}

		internal static List<GameObject> ActiveIn(GameObject root) { return Tree(root).FindAll(g => g.activeInHierarchy); }

		static void Collect(GameObject g, List<GameObject> list)
		{
			list.Add(g);
			foreach (Transform child in g.transform.children) Collect(child.gameObject, list);
		}

		internal static void ActiveChanged(GameObject root, List<GameObject> wasActive)
		{
			if (building) return;
			foreach (GameObject g in Tree(root))
			{
				bool was = wasActive.Contains(g), now = g.activeInHierarchy;
				if (was == now) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (now) Wake(c);
					else if (c.awoken && c.IsEnabled) Send(c, "OnDisable");
				}
			}
		}

		/// <summary>Wakes a new object and all below it, as if each had just become active.</summary>
		internal static void Activate(GameObject g) { ActiveChanged(g, new List<GameObject>()); }

		internal static void DestroyObject(GameObject g)
		{
			if (g.destroyed) return;
			List<GameObject> all = Tree(g);
			foreach (GameObject o in all)
			{
				if (o.activeInHierarchy) foreach (Component c in o.components.ToArray()) if (c.awoken && c.IsEnabled) Send(c, "OnDisable");
			}
			foreach (GameObject o in all)
			{
				o.destroyed = true;
				foreach (Component c in o.components) c.destroyed = true;
				objects.Remove(o);
			}
			g.transform.SetParent(null);
		}

		/// <summary>Copies a template object, its components (field by field) and its children into the scene.</summary>
		internal static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
			copy.tag = source.tag;
			if (!source.activeSelf) copy.SetActive(false);
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component clone = (Component)c.Copy();
				clone.go = copy;
				clone.awoken = clone.started = false;
				copy.components.Add(clone);
			}
			foreach (Transform child in source.transform.children) Clone(child.gameObject, copy.transform);
			return copy;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wakeTime;
			public int lastFrame;
		}

		internal class Invocation
		{
			public MonoBehaviour owner;
			public MethodInfo method;
			public float next, rate;
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
		}

		static bool Step(Routine r)
		{
			r.lastFrame = frameCount;
			try
			{
				if (!r.body.MoveNext()) return false;
			}
			catch (Exception e) { Report(e); return false; }
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			// Any yielded value other than WaitForSeconds, including a nested coroutine, resumes
			// the routine on the next frame, where Unity would wait for a nested coroutine to
			// finish.
			r.wakeTime = wait == null ? Time.time : Time.time + wait.seconds;
			return true;
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy || !routines.Contains(r)) { routines.Remove(r); continue; }
				if (r.lastFrame == frameCount || Time.time < r.wakeTime) continue;
				if (!Step(r)) routines.Remove(r);
			}
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (!i.owner.gameObject.activeInHierarchy || Time.time < i.next) continue;
				i.next += i.rate;
				try { i.method.Invoke(i.owner, null); }
				catch (TargetInvocationException e) { Report(e.InnerException); }
			}
		}

		// Input fed by the host; it takes effect in the next frame.
		public static void TouchDown(Vector2 position) { Input.Press(position); }
		public static void TouchMove(Vector2 delta) { Input.Move(delta); }
		public static void TouchUp() { Input.Release(); }
		public static void KeyDown(KeyCode key) { Input.keys.Add(key); }
		public static void ButtonDown(string button) { Input.buttons.Add(button); }
	}
}
