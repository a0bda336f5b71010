/*
 * Holds shop item data and drives one entry of the shop lists. ItemInfo keeps lock, buy and equip
 * as ITEM_STATE bits in m_State, seeded once from the inspector booleans by initial. uiShopItem
 * shows that state and reacts to taps by equipping an owned item or offering a purchase. While the
 * shop is active it re-runs upDateState every frame, which also checks unlock conditions and
 * reapplies the equipped bow or arrow to the player's bow.
 */
using UnityEngine;
using System.Text;

[System.Serializable]
public class ItemInfo
{
	public CTBitFlag m_State;
	public int m_IconIndex;
	public int m_QBig;
	/// <summary>
	/// These booleans only seed m_State in uiShopItem.initial; later changes are made to m_State
	/// alone.
	/// </summary>
	public bool m_Lock = false;
	public bool m_Buy = false;
	public bool m_Equip = false;
	
	public string m_Name = string.Empty;
	public string m_Desc = string.Empty;
	public string m_LockCondition = string.Empty;
	
	public ItemInfo(){ m_State = new CTBitFlag(); }
	/// <summary>
	/// Replaces m_State with the given flag object instead of copying its bits.
	/// </summary>
	public void initial(CTBitFlag flag, int qbig, string name, string desc,string lockcondition, int iconIndex){
		m_State = flag;
		m_QBig = qbig;
		m_Name = name;
		m_Desc = desc;
		m_LockCondition = lockcondition;
		m_IconIndex = iconIndex;
	}
	
	public virtual void equipItem(){}
}

[System.Serializable]
public class ArrowInfo : ItemInfo
{
	public string m_FireEffectName;
	public string m_HitEffectName;
	
	public override void equipItem()
	{
		// The currently equipped arrow is the list item whose transform uiShopItem.upDateState
		// stored as m_SelectArrow; its Data supplies the item that loses the equip bit.
		UIListItemContainer item = UIMng.GetInstance.m_scShop.m_SelectArrow.GetComponent<UIListItemContainer>();
			
		ItemInfo existInfo = item.Data as ItemInfo;
		
		existInfo.m_State.RemoveBit((uint)uiShopItem.ITEM_STATE.eEQUIP);
		
		m_State.InsertBit((uint)uiShopItem.ITEM_STATE.eEQUIP);
		
		PlayMng.GetInstance.m_MyBow.setArrowEffect(m_FireEffectName, m_HitEffectName);
	}
}

public class uiShopItem : MonoBehaviour {
	[System.Flags] public enum ITEM_STATE : uint {eLOCK = 1, eBUY = 2, eEQUIP = 4};
	
	public UIButton m_BaseButton;
	public SpriteIndexing m_SpriteIndexing;
	public SpriteText m_ItemName;
	public SpriteText m_Desc;
	public SpriteText m_QBig;
	public Transform m_Price;
	public Transform m_Equip;
	public Transform m_Disable;
	public SpriteText m_LockCondition;
		
	public ItemInfo m_Info;
		
	StringBuilder m_sbTemp = new StringBuilder();
	
	void Start () {
		m_BaseButton.AddInputDelegate(eventListItem);
	}
	
	void eventListItem(ref POINTER_INFO ptr){
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP){
			UIListItemContainer curItem = transform.GetComponent<UIListItemContainer>();
			ItemInfo selectItem = curItem.Data as ItemInfo;
			Debug.Log("eventListItem - TAP  selectItem - " + selectItem.m_Name);
			{
				// Locked items ignore taps and owned items are equipped; any other item is offered
				// for purchase if affordable, and otherwise a charge prompt is shown.
				if(m_Info.m_State.IsBit((uint)ITEM_STATE.eLOCK))
				{
				}
				else if(m_Info.m_State.IsBit((uint)ITEM_STATE.eBUY))
				{
					m_Info.equipItem();
				}
				else
				{
					Debug.Log("buy?");
					// Affordable means m_QBig is at least the price: with 1000 QBig, a 1000-price
					// item is offered and a 1001-price one gets the charge prompt.
					if(PlayMng.GetInstance.m_MyBow.m_QBig < selectItem.m_QBig)
					{
						UIMng.GetInstance.showModalBox("Charge QBig?", (int)MESSAGE_BOX_ID.ePURCHASE_SCHEMA, null);
					}
					else
					{
						// The item is passed to the modal box, whose Yes buys and equips it
						// (MESSAGE_BOX_ID.ePURCHASE_BOW).
						UIMng.GetInstance.showModalBox("Buy Item?", (int)MESSAGE_BOX_ID.ePURCHASE_BOW, selectItem);
						Debug.Log(this.gameObject.name);
					}
				}
			}
		}
	}
	
	void onYes()
	{
		m_sbTemp.Length = 0;
		m_sbTemp.AppendFormat("Get [{0}]", m_Info.m_Name);
		
		AndroidManager.AndroidCall("showToast", new object[]{m_sbTemp.ToString()});
		Debug.Log(m_sbTemp.ToString());
		
		if(m_Info != null){
			// The price is paid by adding its negative, and the buy bit is set before equipping so
			// that later taps equip the item instead of offering it again.
			PlayMng.GetInstance.m_MyBow.addQBig(-m_Info.m_QBig);
			m_Info.m_State.InsertBit((uint)ITEM_STATE.eBUY);
			
			UIMng.GetInstance.m_scShop.equipItem(m_Info);
			
			string strUpdate = "ID_ITEM_BUY:" + m_Info.m_Name;			
			AndroidManager.AndroidCall("flurry_logEvent", new object[]{strUpdate});
		}
	}
	
	void LateUpdate(){
		// Runs every frame while the shop is shown, so unlocks appear as soon as their condition
		// holds and equipped items are reapplied each frame.
		if(UIMng.GetInstance.m_Shop.active && m_Info != null){
			upDateState(m_Info);
		}
	}
	
	public void initial(ItemInfo info)
	{
		// Clears first so a reused info object keeps no earlier bits; e.g. m_Buy and m_Equip both
		// true give state 6.
		info.m_State.RemoveAllBit();
		if(info.m_Lock){info.m_State.InsertBit((uint)ITEM_STATE.eLOCK);}
		if(info.m_Buy){info.m_State.InsertBit((uint)ITEM_STATE.eBUY);}
		if(info.m_Equip){info.m_State.InsertBit((uint)ITEM_STATE.eEQUIP);}
		
		upDateState(info);
	}
	
	public void upDateState(ItemInfo info)
	{
		m_Info = info;
		if(m_ItemName){m_ItemName.Text = info.m_Name;}
		if(m_Desc){m_Desc.Text = info.m_Desc;}
		if(m_QBig){m_QBig.Text = info.m_QBig.ToString();}
		if(m_SpriteIndexing){m_SpriteIndexing.m_Index = info.m_IconIndex;}

		if(m_Disable)
		{
		
			if(info.m_State.IsBit((uint)ITEM_STATE.eLOCK))
			{
				int clearCount = PlayMng.GetInstance.getClearCount();
				
				int bestScore = UIMng.GetInstance.m_scBestRecord.m_BestScore.m_Score;
				// Unlock rules go by item name: clear counts of 1 and 4, best scores of 1000, 3000
				// and 5000, and exactly 8 clears. A success removes the lock bit, so the toast
				// shows once and later frames skip this block.
				if(m_Info.m_Name == "Salamander III")
				{
					if(clearCount >= 1)
					{
						m_Info.m_State.RemoveBit((uint)ITEM_STATE.eLOCK);
						
						showUnlockToast();
					}
				}
				else if(m_Info.m_Name == "Glacial Ice III")
				{
					if(clearCount >= 4)
					{
						m_Info.m_State.RemoveBit((uint)ITEM_STATE.eLOCK);
						
						showUnlockToast();
					}	
				}
				else if(m_Info.m_Name == "Sylphid III")
				{
					if(bestScore >= 1000)
					{
						m_Info.m_State.RemoveBit((uint)ITEM_STATE.eLOCK);
						
						showUnlockToast();
					}
				}
				else if(m_Info.m_Name == "Crescent III")
				{
					if(bestScore >= 3000)
					{
						m_Info.m_State.RemoveBit((uint)ITEM_STATE.eLOCK);
						
						showUnlockToast();
					}
				}
				else if(m_Info.m_Name == "Solar Flare III")
				{
					if(bestScore >= 5000)
					{
						m_Info.m_State.RemoveBit((uint)ITEM_STATE.eLOCK);
						
						showUnlockToast();
					}
				}
				else if(m_Info.m_Name == "Angel Wing")
				{
					if(clearCount == 8)
					{
						m_Info.m_State.RemoveBit((uint)ITEM_STATE.eLOCK);
						
						showUnlockToast();
					}
				}
				
				if(m_LockCondition){m_LockCondition.Text = info.m_LockCondition.ToString();}
			}
			
			// Checked after the unlock tests, so an item unlocked in this call is shown enabled at
			// once.
			m_Disable.gameObject.SetActiveRecursively(info.m_State.IsBit((uint)ITEM_STATE.eLOCK));
		}
		
		if(m_Price)
		{
			if(info.m_State.IsBit((uint)ITEM_STATE.eBUY)){
				m_Price.gameObject.SetActiveRecursively(false);
			}
			else{
				m_Price.gameObject.SetActiveRecursively(true);
			}
		}
		
		if(m_Equip)
		{
			if(info.m_State.IsBit((uint)ITEM_STATE.eEQUIP))
			{
				m_Equip.gameObject.SetActiveRecursively(true);
				// Equipped items register as the shop's current selection and set the bow or arrow
				// effect; items that are not BowInfo are handled as arrows.
				if(m_Info is BowInfo)
				{
					UIMng.GetInstance.m_scShop.m_SelectBow = this.transform;
					BowInfo bowinfo = (BowInfo)m_Info;
					PlayMng.GetInstance.m_MyBow.setBow(bowinfo);
				}
				else
				{
					UIMng.GetInstance.m_scShop.m_SelectArrow = this.transform;
					ArrowInfo arrowinfo = (ArrowInfo)m_Info;
					PlayMng.GetInstance.m_MyBow.setArrowEffect(arrowinfo.m_FireEffectName, arrowinfo.m_HitEffectName);
				}
			}
			else
			{
				m_Equip.gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	private void showUnlockToast()
	{
		m_sbTemp.Length = 0;
		m_sbTemp.AppendFormat("Unlock [{0}]", m_Info.m_Name);
		AndroidManager.AndroidCall("showToast", new object[]{m_sbTemp.ToString()});
	}
}
