/*
 * Wraps the native item-store library. Init sets it up, and the Pop and Send methods forward item
 * ids for the purchase dialog, authorization and item use. A completed purchase is turned into
 * points the same way as in GooglePurchaseManager, but with numeric-string ids and the ID_TStore
 * event prefix.
 */
using UnityEngine;

public class TStoreManager : MonoBehaviour 
{
	/// <summary>
	/// These are integer error codes, while onError receives its code as a string.
	/// </summary>
	private const int HND_ERR_INIT = 1999;          //	init 실패
	private const int HND_ERR_AUTH = 2000;          //	앱 인증 및 결제 진행 가능 여부 확인 실패 
	private const int HND_ERR_ITEMQUERY = 2002;     //	상품정보 다운로드 요청 실패 
	private const int HND_ERR_ITEMINFO = 2001;      //	상품정보 다운로드 실패 
	private const int HND_ERR_ITEMPURCHASE = 2003;  //	상품정보 구매 실패 
	private const int HND_ERR_DATA = 2005;          //	데이터 파싱 오류
	private static TStoreManager _instance;
	
	/// <summary>
	/// Finds an existing manager or creates one on a new object; this class makes no
	/// DontDestroyOnLoad call.
	/// </summary>
	public static TStoreManager Instance
    {
        get
        {
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(TStoreManager)) as TStoreManager;
				if(_instance == null)
				{
					_instance = new GameObject("TStoreManager").AddComponent<TStoreManager>();
				}
			}
			return _instance;
        }
    }
	
	public void Init(){	// 최초 1회만 호출...
		AndroidManager.AndroidCall("ts_initAPLib" , "YOUR_TSTORE_APP_ID" , string.Empty , 0 );
	}
	
	public void PopPurchaseDlg( string itemID )
	{
        AndroidManager.AndroidCall("ts_popPurchaseDlgWrapper", itemID);
	}
	public void SendItemAuth( string itemID ){
        AndroidManager.AndroidCall("ts_sendItemAuthWrapper", itemID);
	}
	public void SendItemWholeAuth(){
        AndroidManager.AndroidCall("ts_sendItemWholeAuthWrapper");
	}
	public void SendItemUse(string itemID )
    {
        AndroidManager.AndroidCall("ts_sendItemUseWrapper", itemID);

	}

    /// <summary>
    /// A shared scratch buffer, cleared by setting Length to 0 before each string is built.
    /// </summary>
    System.Text.StringBuilder m_sbTemp = new System.Text.StringBuilder();
    public void onItemPurchaseComplete(string itemID)
    {
        int nCynonix = 0;

        // Ids are compared as whole strings, so leading zeros must match, e.g. "0900681860" gives
        // 100000 and the event "ID_TStore:0900681860". Any other id leaves 0 and still runs every
        // step below.
        if ("0900681857" == itemID) nCynonix = 5000;
        else if ("0900681858" == itemID) nCynonix = 10000;
        else if ("0900681859" == itemID) nCynonix = 50000;
        else if ("0900681860" == itemID) nCynonix = 100000;
        else if ("0900681862" == itemID) nCynonix = 300000;
        else if ("0900681863" == itemID) nCynonix = 500000;

        m_sbTemp.Length = 0;
        m_sbTemp.AppendFormat("Get [{0}] CynonixPoint", nCynonix.ToString());
        AndroidManager.AndroidCall("showToast", m_sbTemp.ToString());
        Debug.Log(m_sbTemp.ToString());

        m_sbTemp.Length = 0;
        m_sbTemp.AppendFormat("ID_TStore:{0}", itemID);
        AndroidManager.AndroidCall("flurry_logEvent", m_sbTemp.ToString());// Flurry Report로 별도의 로직실행은 X
        Debug.Log(itemID);

        // 보유 Cynonix 증가...
        PlayMng.GetInstance.m_MyBow.addQBig(nCynonix);
    }

    public void onError(string errCode)
    {
    }
}
