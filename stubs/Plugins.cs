// Stand-ins for the iTween and hoMove plug-ins: tweens that move, turn, scale and fade over time, and
// a walker that goes round its waypoints, waiting at each.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Look, Scale, Fade }

	Kind kind;
	Vector3 from, to;
	Quaternion fromRotation, toRotation;
	float duration = 1, elapsed;
	bool ignoreTimeScale;

	/// <summary>The alpha of the camera fade made by CameraFadeAdd.</summary>
	public float alpha;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Tweens the world x position to args["x"].</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 position = target.transform.position;
		iTween tween = Begin(target, Kind.Move, args);
		tween.from = position;
		tween.to = new Vector3((float)args["x"], position.y, position.z);
		tween.Measure(Vector3.Distance(tween.from, tween.to), args);
	}

	/// <summary>Turns to face args["looktarget"], a point or a Transform; "speed" is in radians a second.</summary>
	public static void LookTo(GameObject target, Hashtable args)
	{
		Transform lookTransform = args["looktarget"] as Transform;
		Vector3 point = lookTransform != null ? lookTransform.position : (Vector3)args["looktarget"];
		Vector3 direction = point - target.transform.position;
		if (direction.sqrMagnitude < 1e-8f) return;
		iTween tween = Begin(target, Kind.Look, args);
		tween.fromRotation = target.transform.rotation;
		tween.toRotation = Quaternion.LookRotation(direction, Vector3.up);
		tween.Measure(Quaternion.Angle(tween.fromRotation, tween.toRotation) * Mathf.PI / 180f, args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween tween = Begin(target, Kind.Scale, args);
		tween.from = target.transform.localScale;
		tween.to = (Vector3)args["scale"];
		tween.Measure(Vector3.Distance(tween.from, tween.to), args);
	}

	public static void CameraFadeAdd()
	{
		// This stub makes only a component that holds alpha, draws no texture and returns nothing;
		// iTween's CameraFadeAdd returns the GameObject of a full-screen fade overlay.
		new GameObject("iTween Camera Fade").AddComponent<iTween>().kind = Kind.Fade;
	}

	/// <summary>Sets the fade to amount and clears it over time seconds.</summary>
	public static void CameraFadeFrom(float amount, float time)
	{
		GameObject fade = GameObject.Find("iTween Camera Fade");
		iTween tween = fade.GetComponent<iTween>();
		tween.from = new Vector3(amount, 0, 0);
		tween.to = Vector3.zero;
		tween.alpha = amount;
		tween.duration = time;
		tween.elapsed = 0;
	}

	static iTween Begin(GameObject target, Kind kind, Hashtable args)
	{
		foreach (Component c in target.components.ToArray())
		{
			iTween old = c as iTween;
			if (old != null && old.kind == kind) Destroy(old);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		return tween;
	}

	void Measure(float distance, Hashtable args)
	{
		if (args.ContainsKey("speed")) duration = distance / System.Convert.ToSingle(args["speed"]);
		else if (args.ContainsKey("time")) duration = System.Convert.ToSingle(args["time"]);
	}

	void Update()
	{
		if (kind == Kind.Fade && alpha <= 0) return;
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		// Progress here is linear, with no easing; iTween's default ease type is easeOutExpo, so
		// partway through a tween the real plug-in is further along than this stub.
		float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		switch (kind)
		{
			case Kind.Move: transform.position = Vector3.Lerp(from, to, t); break;
			case Kind.Look: transform.rotation = Quaternion.Slerp(fromRotation, toRotation, t); break;
			case Kind.Scale: transform.localScale = Vector3.Lerp(from, to, t); break;
			case Kind.Fade: alpha = Vector3.Lerp(from, to, t).x; return;
		}
		if (t >= 1) Destroy(this);
	}
}

/// <summary>Walks its object from waypoint to waypoint, round and round, waiting delay seconds at each.</summary>
public class hoMove : MonoBehaviour
{
	public Transform[] waypoints;
	public float speed = 4;
	public float delay = 5;
	public bool isAtFiringPosition;

	int next;
	float waited;
	bool stopped;

	void Start()
	{
		transform.position = waypoints[0].position;
		isAtFiringPosition = true;
	}

	void Update()
	{
		if (stopped) return;
		if (isAtFiringPosition)
		{
			waited += Time.deltaTime;
			if (waited < delay) return;
			waited = 0;
			isAtFiringPosition = false;
			next = (next + 1) % waypoints.Length;
		}
		Vector3 offset = waypoints[next].position - transform.position;
		float step = speed * Time.deltaTime;
		if (offset.magnitude <= step)
		{
			transform.position = waypoints[next].position;
			isAtFiringPosition = true;
		}
		else transform.position += offset.normalized * step;
	}

	public void Stop() { stopped = true; }
}
