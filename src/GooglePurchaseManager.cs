/*
 * Sets up store billing on the Android side at Start and forwards purchase requests. On a
 * completed purchase it maps the item id to a point amount, shows a toast, logs an event and adds
 * the points to PlayMng's bow.
 */
using UnityEngine;

public class GooglePurchaseManager : MonoBehaviour 
{
	private static GooglePurchaseManager _instance;

	public static GooglePurchaseManager Instance
    {
        get
        {
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(GooglePurchaseManager)) as GooglePurchaseManager;
				if(_instance == null)
				{
					_instance = new GameObject("GooglePurchaseManager").AddComponent<GooglePurchaseManager>();
				}
			}
			return _instance;
        }
    }
	
	
	void Start () 
	{
        AndroidManager.AndroidCall("gp_init" , "YOUR_GOOGLE_PLAY_LICENSE_KEY");
	}
	
	public void RequestPurchase( string itemID )
	{
		// Defaults the item type to "inapp".
		RequestPurchase( itemID , "inapp" ) ;
	}
	public void RequestPurchase( string itemID , string itemType ) 
	{
		AndroidManager.AndroidCall("gp_requestPurchase", itemID , itemType);
	}
	
	/// <summary>
	/// A reused buffer; each use sets Length to 0 first, so earlier text never carries into the
	/// next string.
	/// </summary>
	private System.Text.StringBuilder m_sbTemp = new System.Text.StringBuilder() ;
	public void onItemPurchaseComplete( string itemID )
	{
		int nCynonix = 0 ;
		
		// Ids are matched as exact strings, e.g. "qb_10000" gives 10000, the toast "Get [10000]
		// CynonixPoint" and the event "ID_GOOGLE_STORE:qb_10000". An unknown id stays at 0 but
		// still shows a toast and calls addQBig(0).
		if( "qb_5000" == itemID )		nCynonix = 5000 ;
		else if( "qb_10000" == itemID )		nCynonix = 10000 ;
		else if( "qb_50000" == itemID )  nCynonix = 50000 ;
		else if( "qb_100000" == itemID )  nCynonix = 100000 ;
		else if( "qb_300000" == itemID )  nCynonix = 300000 ;
		else if( "qb_500000" == itemID )  nCynonix = 500000 ;
		
		m_sbTemp.Length = 0 ;
		m_sbTemp.AppendFormat( "Get [{0}] CynonixPoint"  , nCynonix.ToString() ) ;
        AndroidManager.AndroidCall("showToast", m_sbTemp.ToString() );
		Debug.Log( m_sbTemp.ToString() ) ;

        m_sbTemp.Length = 0;
        m_sbTemp.AppendFormat("ID_GOOGLE_STORE:{0}", itemID);
        AndroidManager.AndroidCall("flurry_logEvent", m_sbTemp.ToString());// Flurry Report로 별도의 로직실행은 X
        Debug.Log(itemID);

		// 보유 Cynonix 증가...
		PlayMng.GetInstance.m_MyBow.addQBig( nCynonix ) ;
	}
	
}
