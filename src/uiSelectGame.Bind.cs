/*
 * Lists the game selection screen's button keys as enum ids; binding and lookup by id go through
 * one table.
 */
using UnityEngine;

public partial class uiSelectGame
{
	enum SELECTGAME_UI
	{
		bt_Bow,
		bt_Connect,
		bt_League,
		bt_Quiver,
		bt_QuitGame,
		bt_MyPage,
	}

	BaseObjectTable m_Nodes = new BaseObjectTable();

	void BindObject(int id, GameObject parent, XmlWrapper node, string key) { m_Nodes.Bind(id, parent, node, key); }

	BaseObject GetNode(int id) { return m_Nodes.Get(id); }
}
