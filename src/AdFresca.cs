/*
 * Keeps one component alive across scene loads that asks the Android activity to load an ad with
 * its key at Start and to show one on ShowAd, all through AndroidManager.AndroidCall.
 */
using UnityEngine;

public class AdFresca : MonoBehaviour {
	private static AdFresca m_Instance ;
	public static AdFresca GetInstance
	{
		get
		{
			if( null == m_Instance )
			{
				m_Instance = FindObjectOfType( typeof( AdFresca ) ) as AdFresca ;
			}

			// Reached only when no instance exists in the scene; one is created on a new object
			// and a message is logged.
			if( null == m_Instance )
			{
				GameObject go = new GameObject("AdFresca") ;
				m_Instance = go.AddComponent( typeof( AdFresca ) ) as AdFresca ;
				Debug.Log( "Fail to get Manager Instance" ) ;
			}
			
			return m_Instance ;
		}
	}

	
	private string API_KEY = "YOUR_ADFRESCA_API_KEY";
	
	void Awake()
	{
		DontDestroyOnLoad( this ) ;
	}

	public void OnApplicationQuit() {
		m_Instance = null ;
	}

	// Use this for initialization
	void Start () {
		AndroidManager.AndroidCall("ad_load", API_KEY);
	}
	
	
	public void ShowAd()	{
		AndroidManager.AndroidCall("ad_show");
	}
}
