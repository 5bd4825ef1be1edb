// Stand-in for iTween: MoveTo, RotateTo and ScaleTo change the axes named, linearly, frame by frame, from the
// current value to the target over "time" (every ease type runs linear), then send "oncomplete" to
// "oncompletetarget". A pingPong loop goes back and forth until stopped; a new tween of one kind replaces the old.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { none, pingPong }

	string kind, oncomplete;
	GameObject oncompletetarget;
	Vector3 from, to;
	float time, elapsed;
	bool pingPong;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[((string)args[i]).ToLower()] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("x", position.x, "y", position.y, "z", position.z, "time", time));
	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "MoveTo", args);
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "RotateTo", args);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "ScaleTo", args);

	public static void Stop(GameObject target, string type)
	{
		foreach (var tween in target.GetComponents<iTween>()) if (tween.kind == type) Destroy(tween);
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		Stop(target, kind);
		var t = target.AddComponent<iTween>();
		t.kind = kind;
		t.from = t.Value;
		float Get(string key, float current) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;
		t.to = new Vector3(Get("x", t.from.x), Get("y", t.from.y), Get("z", t.from.z));
		t.time = Get("time", 1);
		t.pingPong = Equals(args["looptype"], LoopType.pingPong);
		t.oncomplete = args["oncomplete"] as string;
		t.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
	}

	Vector3 Value
	{
		get => kind == "MoveTo" ? transform.position : kind == "RotateTo" ? transform.localEulerAngles : transform.localScale;
		set
		{
			if (kind == "MoveTo") transform.position = value;
			else if (kind == "RotateTo") transform.localEulerAngles = value;
			else transform.localScale = value;
		}
	}

	void Update()
	{
		elapsed += 1 / 60f;
		bool done = elapsed >= time - 1e-4f;
		float k = done ? 1 : elapsed / time;
		Value = new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k);
		if (!done) return;
		if (pingPong) { (from, to, elapsed) = (to, from, 0); return; }
		Destroy(this);
		if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
	}
}
