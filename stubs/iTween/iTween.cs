// Stand-in for iTween: Hash, MoveTo/MoveBy/RotateBy over frames, pingPong looping and oncomplete (easing ignored).
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 from = Vector3.zero, to = Vector3.zero;
		Run(target, args, first =>
		{
			from = t.position;
			to = args.Contains("position") ? (Vector3)args["position"] : new Vector3(F(args, "x", from.x), F(args, "y", from.y), F(args, "z", from.z));
		}, p => t.position = Vector3.Lerp(from, to, p));
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 from = Vector3.zero, by = new Vector3(F(args, "x", 0), F(args, "y", 0), F(args, "z", 0));
		Run(target, args, first => from = t.localPosition, p => t.localPosition = from + by * p);
	}

	public static void RotateBy(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 from = Vector3.zero, by = new Vector3(F(args, "x", 0), F(args, "y", 0), F(args, "z", 0)) * 360f;
		Run(target, args, first => from = t.localEulerAngles, p => t.localEulerAngles = from + by * p);
	}

	static float F(Hashtable args, string key, float dflt) { return args.Contains(key) ? Convert.ToSingle(args[key]) : dflt; }

	// Runs on the engine's frames: waits "delay", then drives apply(0..1) over "time" seconds; "looptype" "pingpong" repeats back and forth.
	static void Run(GameObject target, Hashtable args, Action<bool> begin, Action<float> apply)
	{
		float time = F(args, "time", 1), delay = F(args, "delay", 0), elapsed = 0;
		bool pingPong = args.Contains("looptype") && args["looptype"].ToString().ToLowerInvariant() == "pingpong", begun = false;
		Engine.tickers.Add(() =>
		{
			if (target.destroyed) return false;
			elapsed += Time.deltaTime;
			if (elapsed < delay - 1e-4f) return true;
			if (!begun) { begun = true; begin(true); }
			float t = time <= 0 ? 1 : (elapsed - delay) / time;
			if (pingPong)
			{
				int cycle = (int)Math.Floor(t);
				apply(cycle % 2 == 0 ? t - cycle : 1 - (t - cycle));
				return true;
			}
			apply(Math.Min(t, 1));
			if (t < 1 - 1e-4f) return true;
			if (args.Contains("oncomplete")) Engine.Send(target, args["oncomplete"].ToString(), args["oncompleteparams"]);
			return false;
		});
	}
}
