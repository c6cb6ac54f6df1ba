// Stand-in for the iTween package: moves or turns a transform over a time, then sends the
// oncomplete message to its object.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds a component that moves or turns its object over "time" seconds, then removes
/// itself and sends oncomplete.
/// </summary>
public class iTween : MonoBehaviour
{
	Vector3 from, to;
	bool rotate, unscaled;
	float time, elapsed;
	string oncomplete;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>"x", "y" and "z" are whole turns.</summary>
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Vector3 e = target.transform.localEulerAngles;
		Add(target, args, true, e, e + new Vector3(Value(args, "x", 0), Value(args, "y", 0), Value(args, "z", 0)) * 360);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 p = target.transform.position;
		Add(target, args, false, p, Given(p, args));
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Vector3 p = target.transform.position;
		Add(target, args, false, Given(p, args), p);
	}

	static float Value(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	static Vector3 Given(Vector3 p, Hashtable args)
	{
		return new Vector3(Value(args, "x", p.x), Value(args, "y", p.y), Value(args, "z", p.z));
	}

	static void Add(GameObject target, Hashtable args, bool rotate, Vector3 from, Vector3 to)
	{
		var tween = target.AddComponent<iTween>();
		tween.rotate = rotate;
		tween.from = from;
		tween.to = to;
		tween.time = Value(args, "time", 1);
		tween.unscaled = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.oncomplete = args["oncomplete"] as string;
		tween.Apply(0);
	}

	void Apply(float k)
	{
		// Linear, unlike iTween's default easeOutExpo ease; "easetype" and "delay" go unread here.
		Vector3 v = from + (to - from) * k;
		if (rotate)
			transform.localEulerAngles = v;
		else
			transform.position = v;
	}

	void Update()
	{
		elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		float k = time > 0 ? Math.Min(1, elapsed / time) : 1;
		Apply(k);
		if (k < 1)
			return;
		Destroy(this);
		if (oncomplete != null)
			gameObject.SendMessage(oncomplete);
	}
}
