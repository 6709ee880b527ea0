// Stand-in for iTween, which no registry serves: a small working tween on the engine stand-in's
// clock. Each tween is a component on its object (so it stops, without callbacks, when the object
// is destroyed), moves local values, then sends "oncomplete" to "oncompletetarget".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad, easeInCubic, easeInBack }

	enum Kind { Move, Scale, Rotate, Shake, Value }

	Kind kind;
	Hashtable args;
	EaseType ease;
	float duration, elapsed, valueFrom, valueTo;
	Vector3 from, to;
	bool done;

	/// <summary>Key/value pairs into a Hashtable.</summary>
	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }

	static void Launch(GameObject target, Hashtable given, Kind kind)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in given) h[e.Key] = e.Value;
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = h;
		t.duration = h.Contains("time") ? Convert.ToSingle(h["time"]) : 1;
		// A missing or non-enum easetype falls back to linear here, while iTween defaults to
		// easeOutExpo and also takes the ease name as a string.
		t.ease = h["easetype"] is EaseType e2 ? e2 : EaseType.linear;
		Transform tr = target.transform;
		switch (kind)
		{
			// Move and rotate work on local values here, while iTween's MoveTo and RotateTo act in
			// world space unless islocal is set.
			case Kind.Move: t.from = tr.localPosition; t.to = t.Axes(t.from); break;
			case Kind.Scale: t.from = tr.localScale; t.to = t.Axes(t.from); break;
			case Kind.Rotate: t.from = tr.localRotation.eulerAngles; t.to = t.Axes(t.from); break;
			case Kind.Shake: t.from = tr.localPosition; t.to = t.Axes(Vector3.zero); break;
			case Kind.Value: t.valueFrom = Convert.ToSingle(h["from"]); t.valueTo = Convert.ToSingle(h["to"]); break;
		}
	}

	Vector3 Axes(Vector3 v)
	{
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	static float Ease(EaseType type, float p)
	{
		switch (type)
		{
			case EaseType.easeOutQuad: return -p * (p - 2);
			case EaseType.easeInCubic: return p * p * p;
			case EaseType.easeInBack: return p * p * (2.70158f * p - 1.70158f);
			default: return p;
		}
	}

	void Update()
	{
		if (done) return;
		elapsed += Time.deltaTime;
		float p = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
		float e = p >= 1 ? 1 : Ease(ease, p);
		Transform tr = transform;
		switch (kind)
		{
			case Kind.Move: tr.localPosition = from + (to - from) * e; break;
			case Kind.Scale: tr.localScale = from + (to - from) * e; break;
			case Kind.Rotate: tr.localRotation = Quaternion.Euler(from + (to - from) * e); break;
			case Kind.Shake:
				float left = 1 - p;
				tr.localPosition = from + new Vector3(to.x * Shake(left), to.y * Shake(left), to.z * Shake(left));
				break;
			case Kind.Value:
				Send("onupdate", "onupdatetarget", true, valueFrom + (valueTo - valueFrom) * e);
				break;
		}
		if (p < 1) return;
		done = true;
		Destroy(this);
		if (args.Contains("oncompleteparams")) Send("oncomplete", "oncompletetarget", true, args["oncompleteparams"]);
		else Send("oncomplete", "oncompletetarget", false, null);
	}

	static float Shake(float left) { return left <= 0 ? 0 : UnityEngine.Random.Range(-left, left); }

	void Send(string methodKey, string targetKey, bool hasValue, object value)
	{
		if (!(args[methodKey] is string method)) return;
		GameObject target = args[targetKey] as GameObject ?? gameObject;
		if (hasValue) target.SendMessage(method, value);
		else target.SendMessage(method);
	}
}
