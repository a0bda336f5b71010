/*
 * Lists the bonus league screen's button keys as enum ids and hands binding and lookup by id to
 * one table.
 */
using UnityEngine;

public partial class bonusLeagueSelect
{
	enum BONUSSELECT_UI
	{
		bt_Arrow03,
		bt_Arrow05,
		bt_Arrow07,
		bt_Back,
	}

	BaseObjectTable m_Nodes = new BaseObjectTable();

	void BindObject(int id, GameObject parent, XmlWrapper node, string key) { m_Nodes.Bind(id, parent, node, key); }

	BaseObject GetNode(int id) { return m_Nodes.Get(id); }
}
