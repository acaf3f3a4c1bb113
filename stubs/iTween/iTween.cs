// Stand-in for the iTween tweening library: fades (material alpha) and scales (localScale), one component a tween on the target object, run on scaled time.
using UnityEngine;
using System;
using System.Collections;

public class iTween : MonoBehaviour
{
	private enum Kind { Fade, Scale }

	private Kind kind;
	private bool from;			// "From": jump to the given value, then go back to the object's own
	private float alpha;		// key "amount"
	private Vector3 scale;		// key "scale"
	private float time;			// key "time"
	private float delay;		// key "delay"

	private float clock;
	private bool running;
	private bool done;

	private Material material;
	private float startAlpha, endAlpha;
	private Vector3 startScale, endScale;

	/*******************************************
	* Public API                               *
	*******************************************/
	// Makes the argument table out of name, value pairs
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void FadeFrom(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Fade, true, args);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Fade, false, args);
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		Launch(target, Kind.Fade, false, Hash("amount", alpha, "time", time));
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Scale, true, args);
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Launch(target, Kind.Scale, true, Hash("scale", scale, "time", time));
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Launch(target, Kind.Scale, false, Hash("scale", scale, "time", time));
	}

	// Removes every tween of the object, leaving it as it is now
	public static void Stop(GameObject target)
	{
		if (!target)
			return;

		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.Finish();
		}
	}

	/*******************************************
	* Tween                                    *
	*******************************************/
	private static void Launch(GameObject target, Kind kind, bool from, Hashtable args)
	{
		if (!target)
			return;

		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = from;
		tween.time = ReadFloat(args, "time", 1f);
		tween.delay = ReadFloat(args, "delay", 0f);
		tween.alpha = ReadFloat(args, "amount", 0f);
		// Scales are always local ("islocal" changes nothing for them)
		tween.scale = args.ContainsKey("scale") ? (Vector3)args["scale"] : target.transform.localScale;

		if (tween.delay <= 0f)
			tween.Begin();
	}

	private static float ReadFloat(Hashtable args, string key, float defaultValue)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : defaultValue;
	}

	void Update()
	{
		if (done)
			return;

		clock += Time.deltaTime;
		if (clock < delay)
			return;

		if (!running)
			Begin();

		float t = time > 0f ? Mathf.Clamp01((clock - delay) / time) : 1f;
		Apply(t);

		if (t >= 1f)
			Finish();
	}

	private void Begin()
	{
		running = true;

		// A starting tween takes over from the running ones of its kind on the object. A "From" tween
		// first lets them reach their end, so that it goes back to where they were heading.
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other != this && other.running && !other.done && other.kind == kind)
			{
				if (from)
					other.Apply(1f);
				other.Finish();
			}
		}

		if (kind == Kind.Scale)
		{
			Vector3 current = transform.localScale;
			startScale = from ? scale : current;
			endScale = from ? current : scale;
		}
		else
		{
			material = renderer ? renderer.material : null;
			if (material == null)
			{
				Finish();
				return;
			}
			float current = material.color.a;
			startAlpha = from ? alpha : current;
			endAlpha = from ? current : alpha;
		}

		Apply(0f);
	}

	private void Apply(float t)
	{
		if (kind == Kind.Scale)
		{
			transform.localScale = Vector3.Lerp(startScale, endScale, t);
		}
		else if (material != null)
		{
			Color color = material.color;
			color.a = Mathf.Lerp(startAlpha, endAlpha, t);
			material.color = color;
		}
	}

	private void Finish()
	{
		done = true;
		running = false;
		enabled = false;
		Destroy(this);
	}
}
