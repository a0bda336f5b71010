/*
 * Keeps one component alive across scene loads that, at Start, hands the native side behind the
 * fb_ calls an app id, this object's name, a link from UIMng's message box, a caption and an icon
 * image. It then forwards messages to post and reacts to success or failure reports with a toast
 * or an alert.
 */
using UnityEngine;

public class Facebook : MonoBehaviour {
	private static Facebook m_Instance ;
	public static Facebook GetInstance
	{
		get
		{
			if( null == m_Instance )
			{
				m_Instance = FindObjectOfType( typeof( Facebook ) ) as Facebook ;
			}

			if( null == m_Instance )
			{
				GameObject go = new GameObject("Facebook") ;
				m_Instance = go.AddComponent( typeof( Facebook ) ) as Facebook ;
				Debug.Log( "Fail to get Manager Instance" ) ;
			}
			
			return m_Instance ;
		}
	}
	private const string app_id = "YOUR_FACEBOOK_APP_ID";
	
	void Awake()
	{
		DontDestroyOnLoad( this ) ;
	}
	
	public void OnApplicationQuit() {
		m_Instance = null ;
	}

	// Use this for initialization
	void Start () {
		Init ();
	}

	public void Init(){
		// Needs UIMng.GetInstance.m_scMessageBox to be ready by this component's Start.
		AndroidManager.AndroidCall("fb_init" , app_id , gameObject.name , UIMng.GetInstance.m_scMessageBox.m_FaceBookLink , "Sample Link" , "https://cdn.studio.example/cdn/qr/QeensArrow_icon_246X246.png" ) ;
	}

	public void PostMessage(string message) {
		AndroidManager.AndroidCall("fb_postMessage" , message );
	}

	private void onPostSucceded(string empty) {
		AndroidManager.AndroidCall("showToast" , "Promote Message Posted" );
	}
	
	/// <summary>
	/// The error text is appended after a fixed prefix, e.g. "timeout" shows "Facebook - error:
	/// timeout".
	/// </summary>
	private void onPostFailed(string errMessage) {
		Debug.Log( "error: " + errMessage );
		AndroidManager.AndroidCall("showAlert" , "Facebook - error: " + errMessage );
	}
}
