// Small working replacement for iTween: ValueTo with a linear ease, and Stop.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static List<iTween> s_tweens = new List<iTween>();
	Hashtable m_args;
	float m_elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_args = args;
		s_tweens.Add(tween);
	}

	public static void Stop()
	{
		foreach (iTween tween in s_tweens.ToArray())
			Destroy(tween);
	}

	float Arg(string key)
	{
		return m_args.ContainsKey(key) ? Convert.ToSingle(m_args[key]) : 0;
	}

	// Sends onupdate with the current value every frame, then oncomplete once at the end.
	void Update()
	{
		m_elapsed += m_args.ContainsKey("ignoretimescale") && (bool)m_args["ignoretimescale"] ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = m_elapsed - Arg("delay");
		if (time < 0)
			return;
		// A missing "time" finishes at once in this stub, unlike iTween, whose default time is one
		// second.
		float done = Math.Min(1, Arg("time") > 0 ? time / Arg("time") : 1);
		if (m_args.ContainsKey("onupdate"))
			gameObject.SendMessage((string)m_args["onupdate"], Arg("from") + (Arg("to") - Arg("from")) * done);
		if (done < 1)
			return;
		Destroy(this);
		if (m_args.ContainsKey("oncomplete"))
			gameObject.SendMessage((string)m_args["oncomplete"]);
	}

	void OnDestroy()
	{
		s_tweens.Remove(this);
	}
}
