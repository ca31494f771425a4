// Stand-in for the Unity engine's runtime services (UnityEngine): time, input fed by the host, the
// application and its scene loading, the 960 x 640 screen, cameras, Debug and PlayerPrefs in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static float _timeScale = 1;
		internal static float levelLoadTime;

		public static float time { get; private set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static float timeScale { get { return _timeScale; } set { _timeScale = Math.Max(0, value); } }

		internal static void Advance(float realDelta)
		{
			unscaledDeltaTime = realDelta;
			deltaTime = realDelta * _timeScale;
			time += deltaTime;
		}

		internal static void Reset() { _timeScale = 1; time = 0; levelLoadTime = 0; deltaTime = 0; unscaledDeltaTime = 0; }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { Android, IPhonePlayer }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>One finger, which also drives mouse button 0 as on a phone, plus keys and buttons.</summary>
	public static class Input
	{
		static Touch finger;
		static bool hasFinger, mouseHeld, mouseDown, mouseUp;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly HashSet<string> buttons = new HashSet<string>();

		public static int touchCount { get { return hasFinger ? 1 : 0; } }
		/// <summary>
		/// The index is ignored, and the one finger is returned even when touchCount is 0; Unity
		/// throws for an index outside the current touches.
		/// </summary>
		public static Touch GetTouch(int index) { return finger; }
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }

		internal static void Press(Vector2 position)
		{
			finger = new Touch { fingerId = 0, position = position, phase = TouchPhase.Began };
			hasFinger = mouseDown = mouseHeld = true;
			mousePosition = position;
		}

		internal static void Move(Vector2 delta)
		{
			if (!hasFinger) return;
			finger.phase = TouchPhase.Moved;
			finger.deltaPosition = delta;
			finger.position = finger.position + delta;
			mousePosition = finger.position;
		}

		internal static void Release()
		{
			if (!hasFinger) return;
			finger.phase = TouchPhase.Ended;
			finger.deltaPosition = new Vector2(0, 0);
			mouseUp = true;
			mouseHeld = false;
		}

		internal static void EndFrame()
		{
			if (hasFinger && finger.phase == TouchPhase.Ended) hasFinger = false;
			finger.phase = TouchPhase.Stationary;
			finger.deltaPosition = new Vector2(0, 0);
			mouseDown = mouseUp = false;
			keys.Clear();
			buttons.Clear();
		}

		internal static void Reset()
		{
			hasFinger = mouseHeld = mouseDown = mouseUp = false;
			keys.Clear();
			buttons.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed here, unlike Unity, where width and height follow the window or device resolution.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public static class Application
	{
		/// <summary>
		/// Always Android here; Unity reports the platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int loadedLevel { get { return Engine.LoadedLevel; } }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void OpenURL(string url) { Engine.Print("url " + url); }

		public static void Quit()
		{
			Engine.Print("quit");
			Engine.HasQuit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Draws nothing; in Unity the ray shows in the Scene view for a frame.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>Ints and floats kept in a text file; the path comes from PLAYERPREFS_FILE, else PlayerPrefs.txt.</summary>
	public static class PlayerPrefs
	{
		static SortedDictionary<string, string> values;

		public static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

		static SortedDictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new SortedDictionary<string, string>(StringComparer.Ordinal);
				if (File.Exists(FilePath))
				{
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] parts = line.Split(new[] { ' ' }, 2);
						if (parts.Length == 2) values[parts[0]] = parts[1];
					}
				}
				return values;
			}
		}

		internal static void Reset() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Values[key] = "int " + value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values[key] = "float " + value.ToString("R", CultureInfo.InvariantCulture); }
		public static int GetInt(string key) { return (int)Get(key, "int"); }
		public static float GetFloat(string key) { return Get(key, "float"); }

		static float Get(string key, string type)
		{
			string stored;
			if (!Values.TryGetValue(key, out stored) || !stored.StartsWith(type + " ")) return 0;
			return float.Parse(stored.Substring(type.Length + 1), CultureInfo.InvariantCulture);
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values) lines.Add(pair.Key + " " + pair.Value);
			File.WriteAllLines(FilePath, lines);
		}

		/// <summary>What PlayerPrefs holds, one "key type value" a line, for the host's prefs command.</summary>
		public static IEnumerable<string> Entries()
		{
			foreach (KeyValuePair<string, string> pair in Values) yield return pair.Key + " " + pair.Value;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType(typeof(Camera))) if (c.enabled && c.tag == "MainCamera") return c;
				return null;
			}
		}

		// Camera-space offsets of a screen point at one unit of depth (perspective) or on the view plane.
		Vector3 ViewOffset(Vector3 screen)
		{
			float half = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			return new Vector3((screen.x - Screen.width / 2f) / (Screen.height / 2f) * half, (screen.y - Screen.height / 2f) / (Screen.height / 2f) * half, 0);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 offset = ViewOffset(position);
			Quaternion rotation = transform.rotation;
			if (orthographic) return new Ray(transform.position + rotation * offset, rotation * Vector3.forward);
			return new Ray(transform.position, rotation * new Vector3(offset.x, offset.y, 1));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 offset = ViewOffset(position);
			if (!orthographic) offset = offset * position.z;
			return transform.position + transform.rotation * new Vector3(offset.x, offset.y, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float half = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float depth = orthographic ? 1 : local.z;
			return new Vector3(Screen.width / 2f + local.x / depth / half * Screen.height / 2f, Screen.height / 2f + local.y / depth / half * Screen.height / 2f, local.z);
		}
	}
}
