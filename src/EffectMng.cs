/*
 * Plays named effects that are already placed in scenes and tagged "EFFECT_EMIT", through a
 * singleton that persists across scene loads. Each emit overload looks the object up by name,
 * optionally moves or reparents it, then starts all legacy emitters, particle systems and
 * animations under it. stopEffect halts the same three kinds. Legacy emitters also get a timed
 * stop from disableEmit, and a per-emitter serial makes only the newest emit's timer act.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectMng : MonoBehaviour {
	
	private static EffectMng m_Instance = null;
	
	public static EffectMng GetInstance
	{
		get{
			if(null == m_Instance)
			{
				// Reuses an instance already in a loaded scene; only when none exists is a new
				// object created and a message logged.
				m_Instance = (EffectMng)FindObjectOfType(typeof(EffectMng));
			}
			if(null == m_Instance)
			{
				GameObject obj = new GameObject("EffectMng");
				m_Instance = (EffectMng)obj.AddComponent(typeof(EffectMng));
				Debug.Log("Fail to get Manager Instance");
			}			
			return m_Instance;
		}
	}

	void Awake()
	{
		// Because the manager outlives scene loads, m_arEffect can hold objects destroyed with an
		// old scene; findEffect checks for that.
		DontDestroyOnLoad(this);
	}
	
	public void OnApplicationQuit()
	{
		m_Instance = null;
	}
	
	private GameObject[] m_arEffect;
	private Dictionary<ParticleEmitter, int> m_EmitSerial = new Dictionary<ParticleEmitter, int>();
	// Use this for initialization
	void Start () {
		// Effects are gathered by tag at start (or at the first call before it), and again once one
		// of them is gone with the scene that held it.
		m_arEffect = GameObject.FindGameObjectsWithTag("EFFECT_EMIT");
	}
	
	private GameObject findEffect(string szName)
	{
		// An empty name returns null without a log; an unknown name logs an error and returns
		// null, so every caller guards with if(obj).
		if(szName.Length > 0)
		{
			// Destroyed Unity objects compare equal to null, so one effect lost with its scene
			// triggers a full rescan by tag.
			if(null == m_arEffect || System.Array.Exists(m_arEffect, e => e == null))
				m_arEffect = GameObject.FindGameObjectsWithTag("EFFECT_EMIT");
			foreach(GameObject obj in m_arEffect)
			{
				if(obj.name == szName)
					return obj;				
			}			
			Debug.LogError(szName+"   not exist effect");
		}
		return null;
	}

	

	public void emitUIEffect(string szName,Vector3 pos)
	{
		// pos is an offset from the UI manager's position, not a world position.
		pos += UIMng.GetInstance.transform.position;
		
		GameObject obj = findEffect(szName);
		if(obj){
			obj.transform.position = pos;

			ParticleEmitter[] pe = obj.GetComponentsInChildren<ParticleEmitter>();
			foreach(ParticleEmitter p in pe)
			{
				p.emit = true;
				// The coroutine is started by its name string, so renaming disableEmit breaks it
				// without a compile error.
				StartCoroutine("disableEmit",p);
			}
			
			ParticleSystem[] ps = obj.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem p in ps)
			{
				p.Play();
			}
			
			Animation[] an = obj.GetComponentsInChildren<Animation>();
			foreach(Animation a in an)
			{
				a.Play();
			}
		}		
	}	

	public void emitUIEffect(string szName, Transform tmParent)
	{
		GameObject obj = findEffect(szName);
		if(obj){
			obj.transform.parent = tmParent.transform;
			// Local z of -1 puts the UI effect one unit in front of its parent, unlike
			// emitEffect's parented overload, which uses the parent's origin.
			obj.transform.localPosition = new Vector3(0.0f,0.0f,-1.0f);
			
			ParticleEmitter[] pe = obj.GetComponentsInChildren<ParticleEmitter>();
			foreach(ParticleEmitter p in pe)
			{
				p.emit = true;
				StartCoroutine("disableEmit",p);
			}
			
			ParticleSystem[] ps = obj.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem p in ps)
			{
				p.Play();
			}
			
			Animation[] an = obj.GetComponentsInChildren<Animation>();
			foreach(Animation a in an)
			{
				a.Play();
			}
		}		
	}
	
	public void emitUIEffect(string szName)
	{		
		GameObject obj = findEffect(szName);
		if(obj){
			ParticleEmitter[] pe = obj.GetComponentsInChildren<ParticleEmitter>();
			foreach(ParticleEmitter p in pe)
			{
				p.emit = true;
				StartCoroutine("disableEmit",p);
			}
			
			ParticleSystem[] ps = obj.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem p in ps)
			{
				p.Play();
			}
			
			Animation[] an = obj.GetComponentsInChildren<Animation>();
			foreach(Animation a in an)
			{
				a.Play();
			}
		}		
	}	

	
	public void emitEffect(string szName, Vector3 pos)
	{
		GameObject obj = findEffect(szName);
		if(obj){
			obj.transform.position = pos;

			ParticleEmitter[] pe = obj.GetComponentsInChildren<ParticleEmitter>();
			foreach(ParticleEmitter p in pe)
			{
				p.emit = true;
				StartCoroutine("disableEmit",p);
			}
			
			ParticleSystem[] ps = obj.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem p in ps)
			{
				p.Play();
			}
			
			Animation[] an = obj.GetComponentsInChildren<Animation>();
			foreach(Animation a in an)
			{
				a.Play();
			}
		}		
	}
	
	public void emitEffect(string szName)
	{
		GameObject obj = findEffect(szName);
		if(obj){
			ParticleEmitter[] pe = obj.GetComponentsInChildren<ParticleEmitter>();
			foreach(ParticleEmitter p in pe)
			{
				p.emit = true;
				StartCoroutine("disableEmit",p);
			}
			
			ParticleSystem[] ps = obj.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem p in ps)
			{
				p.Play();
			}
			
			Animation[] an = obj.GetComponentsInChildren<Animation>();
			foreach(Animation a in an)
			{
				a.Play();
			}
		}		
	}	

	public void emitEffect(string szName, Transform tmParent)
	{
		GameObject obj = findEffect(szName);
		if(obj){
			obj.transform.parent = tmParent.transform;
			obj.transform.localPosition = Vector3.zero;
			
			ParticleEmitter[] pe = obj.GetComponentsInChildren<ParticleEmitter>();
			foreach(ParticleEmitter p in pe)
			{
				p.emit = true;
				StartCoroutine("disableEmit",p);
			}
			
			ParticleSystem[] ps = obj.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem p in ps)
			{
				p.Play();
			}
			
			Animation[] an = obj.GetComponentsInChildren<Animation>();
			foreach(Animation a in an)
			{
				a.Play();
			}
		}		
	}

	public void stopEffect(string szName)
	{		
		GameObject obj = findEffect(szName);
		if(obj){
			ParticleEmitter[] pe = obj.GetComponentsInChildren<ParticleEmitter>();
			foreach(ParticleEmitter p in pe)
			{
				p.emit = false;
			}
			
			ParticleSystem[] ps = obj.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem p in ps)
			{
				p.Stop();
			}
			
			Animation[] an = obj.GetComponentsInChildren<Animation>();
			foreach(Animation a in an)
			{
				a.Stop();
			}
		}		
	}	
	
	public void stopEffect(string szName, Vector3 pos)
	{
		GameObject obj = findEffect(szName);
		if(obj){
			// Sets localPosition, unlike the emit overloads, which set world position.
			obj.transform.localPosition = pos;

			ParticleEmitter[] pe = obj.GetComponentsInChildren<ParticleEmitter>();
			foreach(ParticleEmitter p in pe)
			{
				p.emit = false;
			}
			
			ParticleSystem[] ps = obj.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem p in ps)
			{
				p.Stop();
			}
			
			Animation[] an = obj.GetComponentsInChildren<Animation>();
			foreach(Animation a in an)
			{
				a.Stop();
			}
		}		
	}
		
	/// <summary>
	/// Waits one full maximum particle lifetime before stopping emission, so each emit call gives a
	/// burst that long; a later emit of the same emitter leaves the stop to its own call.
	/// </summary>
	IEnumerator disableEmit(ParticleEmitter pe)
	{
		// Example with maxEnergy 2: an emit at t=0 stores serial 1, a second at t=1 stores 2; at
		// t=2 the first timer sees 2, not 1, and leaves emission on, and at t=3 the second timer
		// stops it.
		int serial;
		m_EmitSerial.TryGetValue(pe, out serial);
		m_EmitSerial[pe] = ++serial;
		yield return new WaitForSeconds(pe.maxEnergy);
		if(m_EmitSerial[pe] == serial)
			pe.emit = false;
	}
}
