/*
 * Unity component kept alive across scene loads and reached through GetInstance, which first
 * searches the scene and, failing that, creates a GameObject carrying a new one.
 */
using UnityEngine;

public class Singleton : MonoBehaviour 
{
	static public Singleton m_Instance;
	static public Singleton GetInstance{
		get{
			if(m_Instance == null){
				m_Instance = FindObjectOfType(typeof(Singleton)) as Singleton;
			}
			
			if(null == m_Instance){
				GameObject go = new GameObject("Singleton");
				m_Instance = (Singleton)go.AddComponent(typeof(Singleton));
				Debug.Log("Fail to get Manager Instance");
			}
			
			return m_Instance;
		}
	}
	
	void Awake () {
		DontDestroyOnLoad(this);
	}
	
	public void OnApplicationQuit(){
		m_Instance = null;
	}
}
