// Stand-in for iTween, the tweening library that the scripts call: a small working replacement.
// Each tween is a component on its target that moves one value over "time" seconds of scaled time
// after "delay", and ends exactly on the target value. A new tween of the same kind replaces the
// running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Hashtable args;
	float time, delay, elapsed;
	bool begun;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (Component c in target.components.ToArray())
			if (c is iTween running && running.kind == kind)
			{
				running.enabled = false;
				Destroy(running);
			}
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.kind = kind;
		tween.args = args;
		tween.time = tween.Number("time", 1);
		tween.delay = tween.Number("delay", 0);
	}

	bool Local { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }

	// The value that the tween moves: alpha in x for a fade, else the three axes.
	Vector3 Value
	{
		get
		{
			if (kind == "fade") return new Vector3(renderer.material.color.a, 0, 0);
			if (kind == "move") return Local ? transform.localPosition : transform.position;
			return Local ? transform.localEulerAngles : transform.rotation.eulerAngles;
		}
		set
		{
			if (kind == "fade")
			{
				Color c = renderer.material.color;
				c.a = value.x;
				renderer.material.color = c;
			}
			else if (kind == "move" && Local) transform.localPosition = value;
			else if (kind == "move") transform.position = value;
			else if (Local) transform.localEulerAngles = value;
			else transform.rotation = Quaternion.Euler(value);
		}
	}

	float Number(string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

	float Ease(float t)
	{
		string ease = args.ContainsKey("easetype") ? (string)args["easetype"] : "linear";
		if (ease == "easeInOutQuad") return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		if (ease == "easeOutQuad") return 1 - (1 - t) * (1 - t);
		return t;
	}

	void Update()
	{
		if (kind == "fade" && !renderer) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun)
		{
			begun = true;
			from = Value;
			to = kind == "fade" ? new Vector3(Number("alpha", from.x), 0, 0) : new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
		}
		float t = time > 0 ? Math.Min(1, (elapsed - delay) / time) : 1;
		float e = Ease(t);
		Value = t >= 1 ? to : from + (to - from) * e;
		if (t >= 1)
		{
			enabled = false;
			Destroy(this);
		}
	}
}
