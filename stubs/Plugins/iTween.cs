// Stand-in for the iTween tweening script: value, fade and scale tweens configured by a hashtable
// (keys in any case), advanced with the engine's scaled time, with callbacks sent by name to the
// tweened object; and iTweenEvent, a tween configured on an object and played by name.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutSine, easeInQuart, easeOutCirc, easeOutExpo, easeInOutSine }
	public enum LoopType { none, loop, pingPong }

	string m_Type;
	object m_From, m_To;
	float m_Time = 1, m_Elapsed;
	/// <summary>
	/// With no easetype key the stub eases linearly; the public iTween defaults to easeOutExpo.
	/// </summary>
	EaseType m_Ease = EaseType.linear;
	LoopType m_Loop = LoopType.none;
	string m_OnUpdate, m_OnComplete;
	object m_CompleteParams;
	bool m_Forward = true;

	static object Get(Hashtable args, string key)
	{
		foreach (DictionaryEntry e in args) if (string.Equals((string)e.Key, key, StringComparison.OrdinalIgnoreCase)) return e.Value;
		return null;
	}

	static iTween Launch(GameObject target, string type, Hashtable args, object from, object to)
	{
		iTween tw = target.AddComponent<iTween>();
		tw.m_Type = type; tw.m_From = from; tw.m_To = to;
		object v;
		// Only time, easetype, looptype, onupdate, oncomplete and oncompleteparams are read. Keys
		// the public iTween also honours, such as delay and oncompletetarget, are ignored, so
		// callbacks always go to the tweened object.
		if ((v = Get(args, "time")) != null) tw.m_Time = Convert.ToSingle(v);
		if ((v = Get(args, "easetype")) != null) tw.m_Ease = (EaseType)v;
		if ((v = Get(args, "looptype")) != null) tw.m_Loop = (LoopType)v;
		tw.m_OnUpdate = (string)Get(args, "onupdate");
		tw.m_OnComplete = (string)Get(args, "oncomplete");
		tw.m_CompleteParams = Get(args, "oncompleteparams");
		return tw;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args, Get(args, "from"), Get(args, "to")); }
	public static void FadeTo(GameObject target, Hashtable args)
	{
		// Only the target's own renderer is faded; the public FadeTo also fades its children
		// unless told not to.
		Renderer r = target.GetComponent<Renderer>();
		float from = r != null ? r.material.color.a : 1;
		Launch(target, "fade", args, from, Convert.ToSingle(Get(args, "alpha")));
	}
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args, target.transform.localScale, Get(args, "scale")); }
	public static void Stop(GameObject target)
	{
		foreach (iTween tw in target.GetComponents<iTween>()) DestroyImmediate(tw);
	}

	float Ease(float t)
	{
		switch (m_Ease)
		{
			case EaseType.easeInSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2);
			case EaseType.easeInOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
			case EaseType.easeInQuart: return t * t * t * t;
			case EaseType.easeOutCirc: return Mathf.Sqrt(1 - (t - 1) * (t - 1));
			case EaseType.easeOutExpo: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
		}
		return t;
	}

	void Apply(float k)
	{
		object value;
		if (m_From is Vector3) value = Vector3.Lerp((Vector3)m_From, (Vector3)m_To, k);
		else { float a = Convert.ToSingle(m_From), b = Convert.ToSingle(m_To); value = a + (b - a) * k; }
		if (m_Type == "fade")
		{
			Renderer r = GetComponent<Renderer>();
			if (r != null) { Color c = r.material.color; c.a = (float)value; r.material.color = c; }
		}
		else if (m_Type == "scale") transform.localScale = (Vector3)value;
		if (m_OnUpdate != null) SendMessage(m_OnUpdate, value);
	}

	void Update()
	{
		m_Elapsed += Time.deltaTime;
		float t = m_Time > 0 ? Mathf.Clamp01(m_Elapsed / m_Time) : 1;
		Apply(Ease(m_Forward ? t : 1 - t));
		if (t < 1) return;
		if (m_Loop != LoopType.none)
		{
			m_Elapsed = 0;
			if (m_Loop == LoopType.pingPong) m_Forward = !m_Forward;
			return;
		}
		DestroyImmediate(this);
		if (m_OnComplete != null) SendMessage(m_OnComplete, m_CompleteParams);
	}
}

public class iTweenEvent : MonoBehaviour
{
	public string tweenName = string.Empty;
	public string type = "ScaleTo";
	public Hashtable values = new Hashtable();
	public bool played;

	public static iTweenEvent GetEvent(GameObject obj, string name)
	{
		foreach (iTweenEvent e in obj.GetComponents<iTweenEvent>()) if (e.tweenName == name) return e;
		return null;
	}

	public void Play()
	{
		played = true;
		if (type == "FadeTo") iTween.FadeTo(gameObject, values);
		else if (type == "ValueTo") iTween.ValueTo(gameObject, values);
		else iTween.ScaleTo(gameObject, values);
	}
}
