// Stands in for iTween (tween library): MoveTo, PunchScale, PunchRotation, ColorTo and Stop, each tween an
// iTween component on its object advanced in Update; linear easing (EaseType keys are ignored);
// ColorTo colours the object's tk2dSprite or tk2dTextMesh.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop, pingPong }

	string kind, onComplete;
	float time, delay, elapsed;
	bool ignoreTimeScale, isLocal, started, done, reverse;
	LoopType loopType;
	Vector3 from, to;
	Color fromColor, toColor;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		// An odd argument count drops the last value here, while iTween's own Hash logs an error
		// and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args).to = (Vector3)args["position"];
	}

	public static void PunchScale(GameObject target, Hashtable args)
	{
		Launch(target, "punchscale", args).to = Amount(args);
	}

	public static void PunchRotation(GameObject target, Hashtable args)
	{
		Launch(target, "punchrotation", args).to = Amount(args);
	}

	public static void ColorTo(GameObject target, Hashtable args)
	{
		Launch(target, "color", args).toColor = (Color)args["color"];
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.Finish();
	}

	static Vector3 Amount(Hashtable args)
	{
		if (args.Contains("amount"))
			return (Vector3)args["amount"];
		return new Vector3(Number(args, "x"), Number(args, "y"), Number(args, "z"));
	}

	static float Number(Hashtable args, string key)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : 0f;
	}

	static iTween Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind && !old.done)
			{
				if (old.started && kind.StartsWith("punch"))
					old.Apply(0f);
				old.Finish();
			}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.time = args.Contains("time") ? Number(args, "time") : 1f;
		tween.delay = Number(args, "delay");
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		tween.ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.onComplete = (string)args["oncomplete"];
		if (args.Contains("looptype"))
			tween.loopType = (LoopType)Enum.Parse(typeof(LoopType), args["looptype"].ToString(), true);
		return tween;
	}

	void Finish()
	{
		done = true;
		Destroy(this);
	}

	void Update()
	{
		if (done || kind == null)
			return;
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!started)
		{
			if (elapsed < delay)
				return;
			elapsed -= delay;
			started = true;
			from = kind == "move" ? (isLocal ? transform.localPosition : transform.position)
				: kind == "punchscale" ? transform.localScale : transform.localEulerAngles;
			fromColor = GetColor();
		}
		if (elapsed < time)
		{
			float p = elapsed / time;
			Apply(reverse ? 1f - p : p);
			return;
		}
		Apply(reverse || kind.StartsWith("punch") ? 0f : 1f);
		if (loopType == LoopType.none)
			Finish();
		else
		{
			elapsed = 0f;
			if (loopType == LoopType.pingPong)
				reverse = !reverse;
		}
		if (onComplete != null)
			SendMessage(onComplete);
	}

	void Apply(float p)
	{
		if (kind == "move")
		{
			Vector3 position = from + (to - from) * p;
			if (isLocal)
				transform.localPosition = position;
			else
				transform.position = position;
		}
		else if (kind == "color")
			SetColor(Color.Lerp(fromColor, toColor, p));
		else
		{
			Vector3 offset = p <= 0f || p >= 1f ? Vector3.zero
				: to * ((float)Math.Pow(2, -10 * p) * Mathf.Sin(p * 2f * Mathf.PI / 0.3f));
			if (kind == "punchscale")
				transform.localScale = from + offset;
			else
				transform.localEulerAngles = from + offset;
		}
	}

	Color GetColor()
	{
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		tk2dTextMesh text = GetComponent<tk2dTextMesh>();
		return sprite ? sprite.color : text ? text.color : toColor;
	}

	void SetColor(Color color)
	{
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		tk2dTextMesh text = GetComponent<tk2dTextMesh>();
		if (sprite)
			sprite.color = color;
		else if (text)
			text.color = color;
	}
}
