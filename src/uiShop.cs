/*
 * Builds the bow and arrow shop lists from the inspector-filled info lists, then overlays saved
 * state from BOW.qr and ARROW.qr onto those same objects by position, and hides itself. Closing
 * writes both lists back in full, so the saved files follow the list order. Tapping the currency
 * button shows the purchase panel by moving it to the origin.
 */
using UnityEngine;
using System.Collections.Generic;

public class uiShop : MonoBehaviour {
	
	public UIButton m_Close;
	public UIButton m_QBigBuy;
	public SpriteText m_QBig;
	public UIScrollList m_BowList;
	public UIScrollList m_ArrowList;
	public GameObject m_BowItemPrefab;
	public Transform m_SelectBow;
	public GameObject m_ArrowItemPrefab;
	public Transform m_SelectArrow;
	public UIPanelTab m_BowTab;
	public UIPanelTab m_ArrowTab;
	
	string m_szBowItemFileName;
	string m_szArrowItemFileName;
	
	public List<BowInfo> m_BowInfoList = new List<BowInfo>();
	public List<ArrowInfo> m_ArrowInfoList = new List<ArrowInfo>();
	
	// Use this for initialization
	void Start () {
		
		m_Close.AddInputDelegate(eventClose);
		m_QBigBuy.AddInputDelegate(eventQbigBuy);
		
		for(int i=0;i<m_BowInfoList.Count;i++)
		{
			UIListItemContainer item = m_BowList.CreateItem(m_BowItemPrefab) as UIListItemContainer;
			// The info object is stored as the item's Data, which uiShopItem and ArrowInfo read
			// back to find the item's state.
			item.Data = m_BowInfoList[i];
			item.GetComponent<uiShopItem>().initial(m_BowInfoList[i]);
			item.gameObject.name = m_BowInfoList[i].m_Name;
		}
		
		for(int i=0;i<m_ArrowInfoList.Count;i++)
		{
			UIListItemContainer item = m_ArrowList.CreateItem(m_ArrowItemPrefab) as UIListItemContainer;
			item.Data = m_ArrowInfoList[i];
			item.GetComponent<uiShopItem>().initial(m_ArrowInfoList[i]);
			item.gameObject.name = m_ArrowInfoList[i].m_Name;
		}
		
		m_szBowItemFileName = Application.persistentDataPath + "/BOW.qr";
		cBinaryFileSystem reader = new cBinaryFileSystem();
		if(reader.create(m_szBowItemFileName, true))
		{
			int count = 0;
			reader.read(ref count);
			// The saved count is capped at the list size: 7 saved bows with 5 in the list reads
			// only 5, and a shorter file leaves the remaining items with their inspector state.
			count = (count>m_BowInfoList.Count) ? m_BowInfoList.Count : count;
			
			for(int i=0;i<count;i++)
			{
				// Records are read into the existing objects in list order, so reordering the
				// inspector list pairs saved state with other items.
				reader.read(m_BowInfoList[i]);
				UIListItemContainer item = m_BowList.GetItem(i) as UIListItemContainer;
				item.GetComponent<uiShopItem>().upDateState(m_BowInfoList[i]);		
			}
		}
		
		reader.close();
		
		m_szArrowItemFileName = Application.persistentDataPath + "/ARROW.qr";
		if(reader.create(m_szArrowItemFileName, true))
		{
			int count = 0;
			reader.read(ref count);
			count = (count>m_ArrowInfoList.Count) ? m_ArrowInfoList.Count : count;
			
			for(int i=0;i<count;i++)
			{
				reader.read(m_ArrowInfoList[i]);
				UIListItemContainer item = m_ArrowList.GetItem(i) as UIListItemContainer;
				item.GetComponent<uiShopItem>().upDateState(m_ArrowInfoList[i]);
			}
		}
		
		reader.close();
		
		// Start has already built the lists, so the shop starts hidden but populated.
		transform.gameObject.SetActiveRecursively(false);
	}
	
	void eventQbigBuy(ref POINTER_INFO ptr){
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP){
			Debug.Log("eventClose - TAP");
			UIMng.GetInstance.m_Purchase.transform.localPosition = Vector3.zero;
		}
	}
	
	void eventClose(ref POINTER_INFO ptr){
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP){
			Debug.Log("eventClose - TAP");
			UIMng.GetInstance.hideShop();
			
			// Saving happens only on close, after hideShop, in the same count-then-records layout
			// that Start reads.
			cBinaryFileSystem writer = new cBinaryFileSystem();
			if(writer.create(m_szBowItemFileName, false))
			{
				writer.write(m_BowInfoList.Count);
				for(int i=0;i<m_BowInfoList.Count;i++)
				{
					writer.write(m_BowInfoList[i]);
				}
			}
			writer.close();
			
			if(writer.create(m_szArrowItemFileName, false))
			{
				writer.write(m_ArrowInfoList.Count);
				for(int i=0;i<m_ArrowInfoList.Count;i++)
				{
					writer.write(m_ArrowInfoList[i]);
				}
			}
			writer.close();
		}
	}
	
	void eventArrowSelect()
	{
		ItemInfo info = m_ArrowList.SelectedItem.Data as ItemInfo;
		Debug.Log(info.m_Name);
		
	}
	
	public void setQBig(int qbig)
	{
		// N0 adds group separators and no decimals: 12345 shows as 12,345 under an English
		// culture.
		m_QBig.Text = string.Format("{0:N0}", qbig);
	}
	
	public void equipItem(ItemInfo info)
	{
		info.equipItem();
	}
	
	void onYes()
	{
		UIMng.GetInstance.m_Purchase.transform.localPosition = Vector3.zero;
	}
}
