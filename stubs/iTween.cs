// Small working replacement of the iTween tweening library (not served by NuGet), not iTween itself:
// MoveTo, MoveBy, RotateBy, ScaleTo and PunchScale with "x", "y", "z", "time" and "delay". Each tween
// is a component on its target that runs over the frames, from where the object is when it begins
// to the target, reached after delay + time. One easing curve serves all: linear, whatever
// "easeType" asks for; a punch swings out by its amount and back.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { spring, easeInOutBounce, linear }

	Hashtable args;
	char kind;
	bool by, running;
	float begin, time;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) => Add (target, args, 'm', false);

	public static void MoveBy (GameObject target, Hashtable args) => Add (target, args, 'm', true);

	public static void RotateBy (GameObject target, Hashtable args) => Add (target, args, 'r', true);

	public static void ScaleTo (GameObject target, Hashtable args) => Add (target, args, 's', false);

	public static void PunchScale (GameObject target, Hashtable args) => Add (target, args, 'p', true);

	static void Add (GameObject target, Hashtable args, char kind, bool by)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.kind = kind;
		tween.by = by;
		tween.time = Number (args, "time", 1);
		tween.begin = Time.time + Number (args, "delay", 0);
	}

	static float Number (Hashtable args, string key, float fallback) => args.ContainsKey (key) ? Convert.ToSingle (args[key]) : fallback;

	// Where one axis ends: the value given, or added to the start for By and punch; a rotation is
	// given in whole turns.
	float Target (string key, float start)
	{
		float value = Number (args, key, by ? 0 : start) * (kind == 'r' ? 360 : 1);
		return by ? start + value : value;
	}

	void Update ()
	{
		if (Time.time < begin)
			return;
		if (!running) {
			running = true;
			from = kind == 'm' ? transform.position : kind == 'r' ? transform.rotation.eulerAngles : transform.localScale;
			to = new Vector3 (Target ("x", from.x), Target ("y", from.y), Target ("z", from.z));
		}
		float k = Math.Min (1, (Time.time - begin) / time);
		Vector3 now = from + (to - from) * (kind == 'p' ? (float)Math.Sin (k * Math.PI) : k);
		if (kind == 'm')
			transform.position = now;
		else if (kind == 'r')
			transform.rotation = Quaternion.Euler (0, 0, now.z);
		else
			transform.localScale = now;
		if (k >= 1)
			Destroy (this);
	}
}
