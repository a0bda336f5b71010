/*
 * Lists the league selection screen's button keys as enum ids, with binding and lookup by id
 * passed to one node table.
 */
using UnityEngine;

public partial class uiSelectLeague
{
	enum SELECTLEAGUE_UI
	{
		bt_LeagueSlayHard,
		bt_LeagueSlay,
		bt_LeagueSlayGood,
		bt_LeagueSlayBoni,
		bt_SelectLeagueBack,
	}

	BaseObjectTable m_Nodes = new BaseObjectTable();

	void BindObject(int id, GameObject parent, XmlWrapper node, string key) { m_Nodes.Bind(id, parent, node, key); }

	BaseObject GetNode(int id) { return m_Nodes.Get(id); }
}
