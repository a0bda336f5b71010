using System.Collections.Generic;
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
