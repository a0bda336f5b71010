using System.Collections.Generic;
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

	Dictionary<int, BaseObject> m_Nodes = new Dictionary<int, BaseObject>();

	void BindObject(int id, GameObject parent, XmlWrapper node, string key)
	{
		m_Nodes[id] = BaseObject.Bind(parent, node, key);
	}

	BaseObject GetNode(int id)
	{
		BaseObject node = null;
		m_Nodes.TryGetValue(id, out node);
		return node;
	}
}
