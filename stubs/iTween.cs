// Stand-in for iTween: the calls the scripts make (MoveTo, RotateTo, ScaleTo, ScaleFrom, ShakePosition,
// ValueTo, Hash), doing the same work. Each call adds an iTween component to the target; after "delay"
// it reads the start value, runs for "time" seconds (or at "speed" units a second) on Time.deltaTime with
// the "easetype" curve, sends "onstart"/"onupdate"/"oncomplete" (with their "...target" and "...params"),
// and then removes itself. Keys are read case-insensitively, as the scripts write e.g. "onUpdate".
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only these seven curves exist in this stub, while iTween also has others such as spring or
	/// bounce. A name outside this list, passed as a string, makes Enum.Parse throw in Launch.
	/// </summary>
	public enum EaseType
	{
		linear,
		easeInCubic,
		easeOutCubic,
		easeInOutCubic,
		easeInExpo,
		easeOutExpo,
		easeInOutExpo,
	}

	enum Kind { Move, Rotate, Scale, ScaleFrom, Shake, Value }

	// Tweens that have started (past their delay) and not ended; a tween starting on an object stops
	// an earlier one of the same kind there, so two never fight over one value.
	static readonly List<iTween> running = new List<iTween>();
	static readonly System.Random random = new System.Random();

	Kind kind;
	Hashtable args;
	float time = 1f, delay, speed, elapsed;
	EaseType easeType = EaseType.easeOutExpo;
	bool isLocal, launched, done;
	Vector3 start, end;
	object fromValue, toValue;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(args.Length / 2);
		// With an odd count, this stub silently leaves out the last argument; iTween instead logs
		// an error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Rotate);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale);
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Launch(target, Hash("scale", scale, "time", time), Kind.ScaleFrom);
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		ShakePosition(target, Hash("amount", amount, "time", time));
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Shake);
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Value);
	}

	/// <summary>
	/// Keys this stub never reads, such as looptype or ignoretimescale, have no effect here,
	/// whereas iTween uses them to loop, ping-pong or ignore Time.timeScale.
	/// </summary>
	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry e in args)
			clean[e.Key.ToString().ToLowerInvariant()] = e.Value;

		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = clean;
		tween.time = clean.Contains("time") ? ToFloat(clean["time"]) : 1f;
		tween.delay = clean.Contains("delay") ? ToFloat(clean["delay"]) : 0f;
		tween.speed = clean.Contains("speed") ? ToFloat(clean["speed"]) : 0f;
		if (clean["easetype"] is EaseType) tween.easeType = (EaseType)clean["easetype"];
		else if (clean["easetype"] is string) tween.easeType = (EaseType)Enum.Parse(typeof(EaseType), (string)clean["easetype"], true);
		tween.isLocal = clean["islocal"] is bool && (bool)clean["islocal"];
	}

	void Update()
	{
		if (done || args == null) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!launched) Begin();

		float t = time > 0f ? (elapsed - delay) / time : 1f;
		if (t >= 1f)
		{
			Apply(1f);
			Finish();
		}
		else
		{
			Apply(Ease(t));
		}
	}

	// Reads the start and end values once the delay is over, as iTween does.
	void Begin()
	{
		launched = true;
		for (int i = running.Count - 1; i >= 0; i--)
		{
			iTween other = running[i];
			if (other == null || other.done) { running.RemoveAt(i); continue; }
			if (other.gameObject == gameObject && SameKind(other.kind, kind))
			{
				other.done = true;
				running.RemoveAt(i);
				Destroy(other);
			}
		}
		running.Add(this);

		Transform tr = transform;
		switch (kind)
		{
			case Kind.Move:
				start = isLocal ? tr.localPosition : tr.position;
				end = VectorArg("position", start);
				break;
			case Kind.Rotate:
				start = (isLocal ? tr.localRotation : tr.rotation).eulerAngles;
				end = RotationArg(start);
				end = new Vector3(start.x + DeltaAngle(start.x, end.x), start.y + DeltaAngle(start.y, end.y), start.z + DeltaAngle(start.z, end.z));
				break;
			case Kind.Scale:
				start = tr.localScale;
				end = VectorArg("scale", start);
				break;
			case Kind.ScaleFrom:
				end = tr.localScale;
				start = VectorArg("scale", end);
				tr.localScale = start;
				break;
			case Kind.Shake:
				start = isLocal ? tr.localPosition : tr.position;
				Vector3 amount = args["amount"] is Vector3 ? (Vector3)args["amount"] : Vector3.zero;
				if (args.Contains("x")) amount.x = ToFloat(args["x"]);
				if (args.Contains("y")) amount.y = ToFloat(args["y"]);
				if (args.Contains("z")) amount.z = ToFloat(args["z"]);
				end = amount;
				break;
			case Kind.Value:
				fromValue = args["from"];
				toValue = args["to"];
				break;
		}
		if (speed > 0f && (kind == Kind.Move || kind == Kind.Scale || kind == Kind.ScaleFrom))
		{
			Vector3 d = end - start;
			time = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z) / speed;
		}

		Callback("onstart");
	}

	void Apply(float f)
	{
		Transform tr = transform;
		switch (kind)
		{
			case Kind.Move:
				Vector3 p = Lerp(start, end, f);
				if (isLocal) tr.localPosition = p; else tr.position = p;
				break;
			case Kind.Rotate:
				Vector3 e = Lerp(start, end, f);
				Quaternion q = Quaternion.Euler(e.x, e.y, e.z);
				if (isLocal) tr.localRotation = q; else tr.rotation = q;
				break;
			case Kind.Scale:
			case Kind.ScaleFrom:
				tr.localScale = Lerp(start, end, f);
				break;
			case Kind.Shake:
				Vector3 s = start;
				if (f < 1f)
				{
					float k = 1f - f;
					s += new Vector3(Jitter(end.x) * k, Jitter(end.y) * k, Jitter(end.z) * k);
				}
				if (isLocal) tr.localPosition = s; else tr.position = s;
				break;
			case Kind.Value:
				object value = CurrentValue(f);
				if (value != null && args["onupdate"] is string)
				{
					GameObject receiver = args["onupdatetarget"] as GameObject;
					if (receiver == null) receiver = gameObject;
					receiver.SendMessage((string)args["onupdate"], value);
				}
				break;
		}
	}

	// int to int stays whole; a Vector3 pair gives a Vector3; any other numbers give a float.
	object CurrentValue(float f)
	{
		if (fromValue is Vector3 && toValue is Vector3)
			return Lerp((Vector3)fromValue, (Vector3)toValue, f);
		if (!IsNumber(fromValue) || !IsNumber(toValue)) return null;
		double a = Convert.ToDouble(fromValue), b = Convert.ToDouble(toValue);
		double v = a + (b - a) * f;
		if (fromValue is int && toValue is int) return (int)Math.Round(v);
		return (float)v;
	}

	void Finish()
	{
		done = true;
		running.Remove(this);
		Callback("oncomplete");
		Destroy(this);
	}

	void Callback(string key)
	{
		string method = args[key] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject receiver = args[key + "target"] as GameObject;
		if (receiver == null) receiver = gameObject;
		if (args.Contains(key + "params")) receiver.SendMessage(method, args[key + "params"]);
		else receiver.SendMessage(method);
	}

	float Ease(float t)
	{
		switch (easeType)
		{
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: t -= 1f; return t * t * t + 1f;
			case EaseType.easeInOutCubic:
				if (t < 0.5f) return 4f * t * t * t;
				t = 2f * t - 2f; return 0.5f * t * t * t + 1f;
			case EaseType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
			case EaseType.easeInOutExpo:
				if (t <= 0f || t >= 1f) return t;
				return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, -20 * t + 10);
			default: return t;
		}
	}

	Vector3 VectorArg(string key, Vector3 fallback)
	{
		object v = args[key];
		if (v is Vector3) return (Vector3)v;
		Transform t = v as Transform;
		if (t != null)
		{
			if (key == "scale") return t.localScale;
			return isLocal ? t.localPosition : t.position;
		}
		return fallback;
	}

	Vector3 RotationArg(Vector3 fallback)
	{
		object v = args["rotation"];
		if (v is Vector3) return (Vector3)v;
		Transform t = v as Transform;
		if (t != null) return (isLocal ? t.localRotation : t.rotation).eulerAngles;
		return fallback;
	}

	static bool SameKind(Kind a, Kind b)
	{
		if (a == Kind.ScaleFrom) a = Kind.Scale;
		if (b == Kind.ScaleFrom) b = Kind.Scale;
		return a == b && a != Kind.Value;
	}

	static float DeltaAngle(float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	static float Jitter(float amount)
	{
		lock (random) return (float)(random.NextDouble() * 2.0 - 1.0) * amount;
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float f)
	{
		return a + (b - a) * f;
	}

	static bool IsNumber(object o)
	{
		return o is int || o is float || o is double || o is long || o is short || o is byte || o is decimal;
	}

	static float ToFloat(object o)
	{
		return o == null ? 0f : Convert.ToSingle(o);
	}
}
