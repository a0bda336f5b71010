/*
 * Runs the shared Yes/No prompt. The caller sets m_ID. On a Yes tap the box hides itself and
 * restores normal time scale, then acts on that id: quitting, returning to the menu, showing the
 * purchase panel, buying the selected bow with points, or starting a store purchase.
 * onItemPurchaseComplete credits points for a finished store purchase, shows a toast and logs the
 * item id.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// The id of the prompt that the message box shows; eventYes acts on it.
/// </summary>
public enum MESSAGE_BOX_ID
{
	eEXIT = 0,
	eRETURN = 1,
	/// <summary>
	/// Members without an explicit value continue from 1, so these are 2, 3 and 4.
	/// </summary>
	ePURCHASE_SCHEMA,
	ePURCHASE_BOW,
	ePURCHASE_CYNONIX,
}

public class uiMessageBox : MonoBehaviour
{
	//---------------------------------------
	// Variable 
	//---------------------------------------
	public UIButton m_Yes;
	public UIButton m_No;
	/// <summary>
	/// Bow picked in the shop; only the ePURCHASE_BOW case reads it, and that case skips a null.
	/// </summary>
	public ItemInfo m_SelectItem;

	/// <summary>
	/// Holds a MESSAGE_BOX_ID as an int; eventYes switches on it.
	/// </summary>
	public int m_ID
	{
		get;
		set;
	}
	StringBuilder m_sbTemp = new StringBuilder();
	[HideInInspector]
	public string m_KaKaoLink;
	[HideInInspector]
	public string m_FaceBookLink;

	//---------------------------------------
	// Start_End 
	//---------------------------------------
	// Use this for initialization
	void Awake()
	{
		m_Yes.AddInputDelegate(this.eventYes);
		m_No.AddInputDelegate(this.eventNo);

		m_KaKaoLink = "market://details?id=com.CynoNix.QueensArrow";
		m_FaceBookLink = "https://play.google.com/store/apps/details?id=com.CynoNix.QueensArrow";
	}

	//---------------------------------------
	// Method
	//---------------------------------------	
	private void eventYes(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("eventYes - TAP");
			
			// Hiding first sets time scale back to 1 before any action runs.
			hideModalBox();

			switch (m_ID)
			{
			case (int)MESSAGE_BOX_ID.eEXIT:
				AndroidManager.ReleaseApi();
				Application.Quit();
				break;
			case (int)MESSAGE_BOX_ID.eRETURN:
				PlayMng.GetInstance.backMainMenu();
				break;
			case (int)MESSAGE_BOX_ID.ePURCHASE_SCHEMA:
				// The purchase panel is shown by moving it to the local origin.
				UIMng.GetInstance.m_Purchase.transform.localPosition = Vector3.zero;
				break;
			case (int)MESSAGE_BOX_ID.ePURCHASE_BOW:
				if (m_SelectItem != null)
				{
					// The price is subtracted as a negative credit, the item is marked bought, and
					// then the shop equips it.
					PlayMng.GetInstance.m_MyBow.addQBig(-m_SelectItem.m_QBig);
					m_SelectItem.m_State.InsertBit( (uint)uiShopItem.ITEM_STATE.eBUY);
					UIMng.GetInstance.m_scShop.equipItem(m_SelectItem);
				}
				break;
			case (int)MESSAGE_BOX_ID.ePURCHASE_CYNONIX:
				// CynoNix 구매 처리.
				Debug.Log("eventPurchaseCynoNix");
				// Android
				GooglePurchaseManager.Instance.RequestPurchase(UIMng.GetInstance.m_scPurchase.m_stroeID);
				break;
			}

		}

		return;
	}

	private void eventNo(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("eventNo - TAP");

			UIMng.GetInstance.hideModalBox();
		}

		return;
	}

	public void hideModalBox()
	{
		gameObject.SetActiveRecursively(false);
		// A time scale of 1 is normal game speed.
		Time.timeScale = 1;

		return;
	}

	//---------------------------------------
	// Purchase
	//---------------------------------------	
	public void onItemPurchaseComplete(string itemID)
	{
		int getCynoNix = 0;

		// Store IDs are numeric strings equal to the points they grant, so "10000" grants 10000.
		// Any other ID grants 0, and the toast then reports 0.
		if (itemID == "5000")
		{
			getCynoNix = 5000;
		}
		else if (itemID == "10000")
		{
			getCynoNix = 10000;
		}
		else if (itemID == "50000")
		{
			getCynoNix = 50000;
		}
		else if (itemID == "100000")
		{
			getCynoNix = 100000;
		}
		else if (itemID == "300000")
		{
			getCynoNix = 300000;
		}
		else if (itemID == "500000")
		{
			getCynoNix = 500000;
		}
		
		// The buffer is emptied before each message.
		m_sbTemp.Length = 0;
		m_sbTemp.AppendFormat("Get [{0}] CynonixPoint",  getCynoNix.ToString());
		AndroidManager.AndroidCall("showToast", new object[] { m_sbTemp.ToString() });
		Debug.Log(m_sbTemp.ToString());

		m_sbTemp.Length = 0;
		m_sbTemp.AppendFormat("ID_KTStore:{0}",  itemID);
		AndroidManager.AndroidCall("flurry_logEvent", new object[] { m_sbTemp.ToString() });
		Debug.Log(itemID);

		// Points are credited after the toast and log calls.
		PlayMng.GetInstance.m_MyBow.addQBig(getCynoNix);
	}
}
