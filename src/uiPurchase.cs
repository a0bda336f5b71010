/*
 * Drives the currency purchase panel. Each of the six buttons maps, by its position in
 * m_PurchaseQBig, to a store ID, an amount and a price, and a tap records the ID and opens a
 * confirmation modal box. Closing moves the panel to (150,150,0), while uiShop shows it by moving
 * it to the origin.
 */
using UnityEngine;
using System.Text;

public class uiPurchase : MonoBehaviour{

	public UIButton m_Close;
	public SpriteText m_QBig;
	public UIButton[] m_PurchaseQBig;
	public SpriteText[] m_Price;
	
	public string m_stroeID = string.Empty;
	
	StringBuilder m_sbTemp = new StringBuilder();
	
	void Start () {
		m_Close.AddInputDelegate(eventClose);
		
		foreach(var btn in m_PurchaseQBig){
			btn.AddInputDelegate(eventPurchaseQBig);
		}
		
		// The labels are fixed strings and must match the prices used in eventPurchaseQBig for the
		// same index.
		m_Price[0].Text = "0.99$";
		m_Price[1].Text = "1.99$";
		m_Price[2].Text = "9.99$";
		m_Price[3].Text = "19.99$";
		m_Price[4].Text = "29.99$";
		m_Price[5].Text = "49.99$";		
	}

	void eventClose(ref POINTER_INFO ptr){
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP){
			Debug.Log("eventClose - TAP");
			UIMng.GetInstance.m_Purchase.transform.localPosition = new Vector3(150, 150, 0);
		}
	}
	
	void eventPurchaseQBig(ref POINTER_INFO ptr){
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP){
			float price = 0;
			int count = 0;
			// The button is found by comparing each entry with the tapped object, so
			// m_PurchaseQBig needs at least six entries in the same order as the cases; e.g. the
			// third button stores qb_50000 and asks about 9.99$ for 50000.
			for (int i = 0; i < 6; i++)
			{
				if (m_PurchaseQBig[i] == (UIButton)ptr.targetObj)
				{
					Debug.Log("eventPurchaseQBig");
					
					switch(i)
					{
					case 0: m_stroeID = "qb_5000"; count = 5000; price = 0.99f; break;
					case 1: m_stroeID = "qb_10000"; count = 10000; price = 1.99f; break;
					case 2: m_stroeID = "qb_50000"; count = 50000; price = 9.99f; break;
					case 3: m_stroeID = "qb_100000"; count = 100000; price = 19.99f; break;
					case 4: m_stroeID = "qb_300000"; count = 300000; price = 29.99f; break;
					case 5: m_stroeID = "qb_500000"; count = 500000; price = 49.99f; break;
					}
					
					m_sbTemp.Length = 0;
					m_sbTemp.AppendFormat("Are you pay {0}$ for charge {1} Qbig?", price.ToString(), count.ToString());
					UIMng.GetInstance.showModalBox(m_sbTemp.ToString(), (int)MESSAGE_BOX_ID.ePURCHASE_CYNONIX, null);
					Debug.Log(m_sbTemp.ToString());
					break;
				}
			}
		}
	}
}
