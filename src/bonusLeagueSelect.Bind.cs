using System.Collections.Generic;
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
