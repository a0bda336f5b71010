/*
 * Describes the bows sold in the shop. BowInfo holds the name of the bow to attach and a list of
 * attribute/value pairs. Equipping one moves the equip bit from the shop's currently selected bow
 * to this bow, then hands this bow to the player's bow object.
 */
using UnityEngine;

// 활의 특색을 나타내는 Attribute

[System.Serializable]
public class BowAttribute
{
	/// <summary>
	/// Bit flags, so one value can combine several attributes; for example, Aim | WindPower is
	/// 0x05.
	/// </summary>
	[System.Flags]
	public enum ATTRIBUTE
	{
		None				= 0x00,
		Aim					= 0x01 << 0,
		WindDirRange		= 0x01 << 1,
		WindPower			= 0x01 << 2,
		BreathPower			= 0x01 << 3,
		ArrowGauge			= 0x01 << 4,
	};

	public ATTRIBUTE	m_Attribute;
	public float			m_Value;
}

//---------------------------------------
// BowInfo
//---------------------------------------
[System.Serializable]
public class BowInfo : ItemInfo
{
	public string m_AttatchBowName = "BOW";
	public System.Collections.Generic.List<BowAttribute>	m_AttributeList = new System.Collections.Generic.List<BowAttribute>();

	//---------------------------------------
	// BowInfo - Method
	//---------------------------------------
	public override void equipItem()
	{
		UIListItemContainer ct = UIMng.GetInstance.m_scShop.m_SelectBow.GetComponent<UIListItemContainer>();
		ItemInfo itemInfo = (ItemInfo)ct.Data;
		// The old bow's bit is cleared before this one is set, so when both are the same item it
		// still ends up equipped.
		itemInfo.m_State.RemoveBit( (uint)uiShopItem.ITEM_STATE.eEQUIP );
		m_State.InsertBit( (uint)uiShopItem.ITEM_STATE.eEQUIP );

 		PlayMng.GetInstance.m_MyBow.setBow(this);
		return;
	}
}

//---------------------------------------
// uiItemBow Script
//---------------------------------------
public class uiItemBow : uiShopItem
{
}
