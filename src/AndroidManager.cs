/*
 * Bridges script calls to the current Android activity: Awake reads that activity once from
 * UnityPlayer, and the static AndroidCall invokes a named method on it.
 */
using UnityEngine;

public class AndroidManager : MonoBehaviour
{
	private static AndroidManager _instance;
	public static AndroidManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(AndroidManager)) as AndroidManager;
				if(_instance == null)
				{
					_instance = new GameObject("AndroidManager").AddComponent<AndroidManager>();
				}
			}
			return _instance;
		}
    }
    void Awake()
    {
        AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
    }
    public AndroidJavaObject activity;
	
    static public void AndroidCall( string method, params object[] args )
	{
        // If no manager exists yet, Instance creates one and its Awake runs inside AddComponent,
        // so activity is set before this call.
        Instance.activity.Call(method ,  args );
    }
	
	static public void ReleaseApi()
	{
		AndroidCall("release_api" );
	}
    public void onResume(string empty )
    {
        // Keeps a 480:800 ratio at the current width in full screen, e.g. width 720 gives
        // 720/480*800 = 1200.
        Screen.SetResolution( Screen.width , (int)( Screen.width/480f*800f) ,true );
    }
}
