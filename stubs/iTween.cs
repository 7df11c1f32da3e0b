// Stand-in for the iTween tweening library (a small working replacement): Hash, ScaleTo and the two ease curves the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInBack, easeOutElastic }

	static readonly List<iTween> running = new List<iTween>();
	Vector3 from, to;
	float time, delay, elapsed;
	EaseType easeType;
	bool started;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Eases the target's local scale to "x" and "y" over "time" seconds, once "delay" has passed.</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Vector3 scale = target.transform.localScale;
		var tween = target.AddComponent<iTween>();
		tween.to = new Vector3(Value(args, "x", scale.x), Value(args, "y", scale.y), scale.z);
		tween.time = Value(args, "time", 1);
		tween.delay = Value(args, "delay", 0);
		tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutElastic;
	}
	static float Value(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	void Update()
	{
		if (!started)
		{
			delay -= Time.deltaTime;
			if (delay > 0) return;
			// A tween that starts stops the scale tweens already running on the same object.
			foreach (var other in running.FindAll(t => t.gameObject == gameObject)) other.Stop();
			started = true;
			from = transform.localScale;
			running.Add(this);
		}
		elapsed += Time.deltaTime;
		float k = time > 0 ? Math.Min(elapsed / time, 1) : 1;
		transform.localScale = from + (to - from) * Ease(k);
		if (k >= 1) Stop();
	}

	void Stop()
	{
		running.Remove(this);
		enabled = false;
		Destroy(this);
	}

	float Ease(float t)
	{
		if (easeType == EaseType.easeInBack) return t * t * (2.70158f * t - 1.70158f);
		if (t <= 0 || t >= 1) return t;
		return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
	}
}
