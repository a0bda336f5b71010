using UnityEngine;

/// <summary>
/// The message of an XML screen's button, asked as a yes/no popup; Yes runs the callback.
/// </summary>
public class PopupInfo
{
	public string m_Message;
	public System.Action m_Callback;

	public PopupInfo(string message, System.Action callback)
	{
		m_Message = message;
		m_Callback = callback;
	}
}

/// <summary>
/// A button of an XML screen, bound as a child object named by its key.
/// </summary>
public class BaseObject : MonoBehaviour
{
	public PopupInfo m_Data = null;
	public Animation m_Animation = null;

	/// <summary>
	/// Binds the button that the XML names by key under parent; null when the XML lacks it.
	/// </summary>
	public static BaseObject Bind(GameObject parent, XmlWrapper node, string key)
	{
		if (node.Find(key) == null)
		{
			Debug.LogError(key + "   not exist in xml");
			return null;
		}

		Transform tm = Util.findRecursive(parent.transform, key);
		GameObject button = tm ? tm.gameObject : new GameObject(key);
		button.transform.parent = parent.transform;

		BaseObject baseObject = button.GetComponent<BaseObject>() ?? button.AddComponent<BaseObject>();
		UIButton uiButton = button.GetComponent<UIButton>() ?? button.AddComponent<UIButton>();
		uiButton.AddInputDelegate(baseObject.eventTap);
		return baseObject;
	}

	void eventTap(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && m_Data != null)
		{
			AlertDialog.showAlertYesNo(m_Data.m_Message, gameObject.name);
		}
	}

	void onYes()
	{
		if (m_Data != null && m_Data.m_Callback != null)
			m_Data.m_Callback();
	}

	void onNo()
	{
	}
}

/// <summary>
/// The buttons of one XML screen by id.
/// </summary>
public class BaseObjectTable
{
	System.Collections.Generic.Dictionary<int, BaseObject> m_Nodes = new System.Collections.Generic.Dictionary<int, BaseObject>();

	public void Bind(int id, GameObject parent, XmlWrapper node, string key)
	{
		m_Nodes[id] = BaseObject.Bind(parent, node, key);
	}

	public BaseObject Get(int id)
	{
		BaseObject node = null;
		m_Nodes.TryGetValue(id, out node);
		return node;
	}
}
