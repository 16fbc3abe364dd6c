// Small working replacement for iTween, an outside tweening library that no registry serves: an
// iTween component on the object moves, punches or scales it over game time. A new tween of one
// kind replaces an older one of the same kind; every ease type takes one straight curve.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear, spring, easeInBack, easeOutCubic, easeInSine, easeInOutSine, easeOutElastic, easeOutBounce, easeInOutBack
	}

	public enum LoopType
	{
		none, loop, pingPong
	}

	class Tween
	{
		public Vector3 from;
		public Vector3 to;
		public float time;
		public float elapsed;
		public LoopType loop;
	}

	readonly Dictionary<string, Tween> tweens = new Dictionary<string, Tween>();

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Keys x, y or position; time.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		var from = target.transform.position;
		var to = args.ContainsKey("position") ? (Vector3)args["position"] : new Vector3(Get(args, "x", from.x), Get(args, "y", from.y), from.z);
		Begin(target, "move", args, from, to, Get(args, "time", 1));
	}

	/// <summary>Keys x, y; time. The scale goes out by x, y and back; a new punch keeps the first's rest scale.</summary>
	public static void PunchScale(GameObject target, Hashtable args)
	{
		var tween = target.GetComponent<iTween>();
		var rest = tween.tweens.TryGetValue("punch", out var old) ? old.from : target.transform.localScale;
		Begin(target, "punch", args, rest, new Vector3(rest.x + Get(args, "x", 0), rest.y + Get(args, "y", 0), rest.z), Get(args, "time", 1));
	}

	/// <summary>Keys x, y; time, or speed in scale units a second.</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		var from = target.transform.localScale;
		var to = new Vector3(Get(args, "x", from.x), Get(args, "y", from.y), from.z);
		float distance = (float)Math.Sqrt(Math.Pow(to.x - from.x, 2) + Math.Pow(to.y - from.y, 2));
		Begin(target, "scale", args, from, to, args.ContainsKey("speed") ? distance / Get(args, "speed", 1) : Get(args, "time", 1));
	}

	public static void Stop(GameObject target)
	{
		target.GetComponent<iTween>().tweens.Clear();
	}

	static float Get(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key], CultureInfo.InvariantCulture) : otherwise;
	}

	static void Begin(GameObject target, string kind, Hashtable args, Vector3 from, Vector3 to, float time)
	{
		var loop = args.ContainsKey("loopType") ? (LoopType)args["loopType"] : LoopType.none;
		target.GetComponent<iTween>().tweens[kind] = new Tween { from = from, to = to, time = time, loop = loop };
	}

	void Update()
	{
		foreach (var kind in tweens.Keys.ToList())
		{
			var tween = tweens[kind];
			tween.elapsed += Time.deltaTime;
			float phase = tween.time > 0 ? tween.elapsed / tween.time : 1;
			float p = tween.loop == LoopType.loop ? phase % 1 : tween.loop == LoopType.pingPong ? 1 - Math.Abs(phase % 2 - 1) : Math.Min(phase, 1);
			if (kind == "punch")
				p = (float)Math.Sin(Math.PI * p);
			var at = tween.from + new Vector3((tween.to.x - tween.from.x) * p, (tween.to.y - tween.from.y) * p, (tween.to.z - tween.from.z) * p);
			if (kind == "move")
				transform.position = at;
			else
				transform.localScale = at;
			if (tween.loop == LoopType.none && phase >= 1)
				tweens.Remove(kind);
		}
	}
}
