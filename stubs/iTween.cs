// Small working replacement for the iTween plug-in, with just what ItemController calls.
// The engine stand-in has no clock, so a tween runs all its steps at once when it is called; "time" and "delay" are not waited for.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType
	{
		easeInOutQuad
	}

	const int steps = 10;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	static float Get(Hashtable args, string key)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : 0f;
	}

	static Vector3 GetVector(Hashtable args)
	{
		return new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z"));
	}

	static float EaseInOutQuad(float t)
	{
		return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
	}

	public static void MoveAdd(GameObject target, Hashtable args)
	{
		target.transform.position += GetVector(args);
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		float from = Get(args, "from");
		float to = Get(args, "to");
		for(int i = 1; i <= steps; i++)
		{
			float t = EaseInOutQuad((float)i / steps);
			target.SendMessage((string)args["onupdate"], from * (1f - t) + to * t);
		}
	}

	public static void PunchPosition(GameObject target, Hashtable args)
	{
		Vector3 start = target.transform.position;
		for(int i = 1; i < steps; i++)
			target.transform.position = start + GetVector(args) * ((float)Math.Sin(i * Math.PI / 2) * (steps - i) / steps);
		target.transform.position = start;
	}
}
