// The host's commands: wait, click, press, release, touch, drag, lift, tap, key, show, state, prefs
// and gui, as listed in the README. Everything it prints goes through Engine.Print.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Host
{
	/// <summary>
	/// True from a touch command that put a finger down until the next Run clears it; drag and lift
	/// read it through Seen.
	/// </summary>
	bool touchUnseen;

	/// <summary>Registers the scenes and loads build index 0, the loading scene.</summary>
	public Host()
	{
		// Reset goes first because it also empties the scene list, so scenes registered before it
		// would be wiped and none could load.
		Engine.Reset();
		Scenes.Register();
		Application.LoadLevel(0);
	}

	public void Execute(string line)
	{
		// Splits on spaces and tabs with empty pieces dropped, so "  click   Play " gives the
		// words "click" and "Play"; only drag reads a word past arg.
		string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			// The argument is in seconds, turned into frames at 30 a second: "wait 0.5" runs 15
			// frames and "wait 0.01" rounds to 0. Number uses the invariant culture, so it needs a
			// decimal point, and text that is no number throws out of Execute.
			case "wait": Run((int)Math.Round(Number(arg) * 30)); break;
			case "click": Control<Button>(arg, b => b.onClick.Invoke()); break;
			case "press": Control<EventTrigger>(arg, t => t.pointerDown.Invoke()); break;
			case "release": Control<EventTrigger>(arg, t => t.pointerUp.Invoke()); break;
			// Stays false when the object is not shown or not on screen, so Seen then runs no
			// extra frame.
			case "touch": touchUnseen = Touch(arg); break;
			// "drag 5" moves by (5, 0), since a missing second number is read as "0"; one frame
			// then runs so the move is seen.
			case "drag": Seen(); Engine.TouchMove(new Vector2(Number(arg), Number(words.Length > 2 ? words[2] : "0"))); Run(1); break;
			case "lift": Seen(); Engine.TouchUp(); break;
			// Down, one frame, up, one frame, so scripts see the press and the release in separate
			// frames; nothing happens if the touch failed.
			case "tap": if (Touch(arg)) { Run(1); Engine.TouchUp(); Run(1); } break;
			case "key":
				// Only "Jump" is a virtual button; any other word must match a KeyCode name
				// exactly, case included, or Enum.Parse throws.
				if (arg == "Jump") Engine.ButtonDown(arg);
				else Engine.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				Run(1);
				break;
			case "show": Show(arg); break;
			case "state": State(); break;
			case "prefs": foreach (string entry in PlayerPrefs.Entries()) Engine.Print("pref " + entry); break;
			case "gui":
				if (Engine.Gui.Count == 0) Engine.Print("gui nothing drawn");
				foreach (string drawn in Engine.Gui) Engine.Print("gui " + drawn);
				break;
			default: Engine.Print("unknown command " + words[0]); break;
		}
	}

	/// <summary>A touch that no frame has seen yet gets its frame first, so its start is not lost.</summary>
	void Seen()
	{
		if (touchUnseen) Run(1);
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	void Run(int frames)
	{
		touchUnseen = false;
		// Stops early once the game has quit, so a wait after quitting runs no frames.
		for (int i = 0; i < frames && !Engine.HasQuit; i++) Engine.Frame();
	}

	static GameObject Shown(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null) Engine.Print(name + " is not shown");
		return found;
	}

	static void Control<T>(string name, Action<T> act) where T : Behaviour
	{
		GameObject found = Shown(name);
		if (found == null) return;
		T control = found.GetComponent<T>();
		// A component that exists but is disabled is reported like a missing one, and act is not
		// called.
		if (control == null || !control.enabled) Engine.Print(name + " has no " + typeof(T).Name);
		else act(control);
	}

	/// <summary>A finger goes down where the camera that raycasts for the object shows it: a camera
	/// above it in the hierarchy, else the main camera.</summary>
	static bool Touch(string name)
	{
		GameObject target = Shown(name);
		if (target == null) return false;
		Camera camera = Camera.main;
		// Walks up from the object through its parents and takes the first camera found, so a
		// control under the HUD camera is aimed through that camera, not the main one.
		for (Transform t = target.transform; t != null; t = t.parent)
		{
			if (t.GetComponent<Camera>() != null) { camera = t.GetComponent<Camera>(); break; }
		}
		BoxCollider box = target.GetComponent<BoxCollider>();
		// TransformPoint turns the box's local centre into a world point, so an offset collider is
		// hit at its middle rather than at the object's pivot.
		Vector3 point = box != null ? target.transform.TransformPoint(box.center) : target.transform.position;
		// With no camera the point is (-1, -1, -1), which the bounds check below rejects.
		Vector3 screen = camera == null ? new Vector3(-1, -1, -1) : camera.WorldToScreenPoint(point);
		// z below 0 means the point is behind the camera; a point exactly on an edge, such as x
		// equal to Screen.width, still counts as on screen.
		if (screen.z < 0 || screen.x < 0 || screen.y < 0 || screen.x > Screen.width || screen.y > Screen.height)
		{
			Engine.Print(name + " is not on screen");
			return false;
		}
		Engine.TouchDown(screen);
		return true;
	}

	static void Show(string name)
	{
		GameObject target = null;
		// Searches Engine.Objects instead of calling GameObject.Find, and the first object with
		// that name wins.
		foreach (GameObject g in Engine.Objects) if (g.name == name) { target = g; break; }
		if (target == null) { Engine.Print(name + " is not in the scene"); return; }
		Transform t = target.transform;
		Engine.Print(string.Format("{0} active={1} position={2} rotation={3} scale={4}", name, target.activeInHierarchy, t.position, t.eulerAngles, t.localScale));
		foreach (Component c in target.GetComponents(typeof(Component)))
		{
			if (c is Transform) continue;
			StringBuilder line = new StringBuilder("  " + c.GetType().Name);
			if (c is Behaviour) line.Append(" enabled=" + ((Behaviour)c).enabled);
			bool engineType = c.GetType().Assembly == typeof(Component).Assembly;
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
			{
				// For a game script, members declared by the engine classes it inherits are
				// skipped, leaving the script's own public fields.
				if (m.DeclaringType.Assembly == typeof(Component).Assembly && !engineType) continue;
				if (m.DeclaringType == typeof(Component) || m.DeclaringType == typeof(Behaviour) || m.DeclaringType == typeof(UnityEngine.Object) || m.DeclaringType == typeof(MonoBehaviour)) continue;
				FieldInfo f = m as FieldInfo;
				PropertyInfo p = m as PropertyInfo;
				// Fields are listed for every component; properties only for engine types, and
				// never indexers, which cannot be read without an index.
				if (f != null) line.Append(" " + f.Name + "=" + Describe(f.GetValue(c)));
				else if (p != null && engineType && p.GetIndexParameters().Length == 0) line.Append(" " + p.Name + "=" + Describe(p.GetValue(c, null)));
			}
			Engine.Print(line.ToString());
		}
	}

	static string Describe(object value)
	{
		if (value == null) return "null";
		// Strings are handled before the IEnumerable case below, which would otherwise list their
		// characters.
		if (value is string) return "\"" + value + "\"";
		if (value is UnityEngine.Events.UnityEvent) return "wired";
		// A destroyed Unity object tests false, so it prints "null" instead of its name.
		if (value is UnityEngine.Object) return ((UnityEngine.Object)value) ? ((UnityEngine.Object)value).name : "null";
		// At most two decimals: 1.239 gives "1.24" and 2.0 gives "2".
		if (value is float) return ((float)value).ToString("0.##", CultureInfo.InvariantCulture);
		IEnumerable items = value as IEnumerable;
		if (items == null) return value.ToString();
		StringBuilder list = new StringBuilder();
		// Other collections are listed item by item through Describe, so an array of two clips
		// named A and B prints as "[A, B]".
		foreach (object item in items) list.Append((list.Length > 0 ? ", " : "") + Describe(item));
		return "[" + list + "]";
	}

	static void State()
	{
		// Only the gun and storeItems are checked for null, each then printing as "none" or 0.
		MainGame main = MainGame.Instance;
		Game game = main.Game;
		Player player = main.Player;
		Gun gun = main.CurrentGun;
		Engine.Print(string.Format(CultureInfo.InvariantCulture,
			"state started={0} paused={1} over={2} completed={3} music={4} sound={5} level={6} unlocked={7} health={8}/{9} coins={10} gun={11} fired={12} airstrikes={13} healthkits={14} timescale={15:0.##}",
			game.isGameStarted, game.isGamePaused, game.isGameOver, game.isLevelCompleted, game.isMusic, game.isSound,
			Constants.selectedLevel, game.levelsUnlocked, player.health, player.totalHealth, player.coins,
			gun == null ? "none" : gun.GunName, gun == null ? 0 : gun.NumberOfBulletsFired,
			player.storeItems == null ? 0 : player.storeItems[ItemType.Airstrike].count,
			player.storeItems == null ? 0 : player.storeItems[ItemType.HealthKit].count, Time.timeScale));
	}
}
