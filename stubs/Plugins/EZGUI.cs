// Stand-in for the EZGUI control set: buttons, radio buttons, sliders, progress bars, text and
// sprites, panels and scroll lists. Nothing is drawn; the host taps a control by name and its input
// delegates get a TAP, and the panel manager prints the panels it brings in.
using System.Collections.Generic;
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, DRAG, RELEASE_OFF }
	public INPUT_EVENT evt;
	public IUIObject targetObj;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);
public delegate void EZValueChangedDelegate(IUIObject obj);

public interface IUIObject
{
	Transform transform { get; }
	GameObject gameObject { get; }
}

public interface IUIListObject : IUIObject
{
	object Data { get; set; }
}

public class UIControl : MonoBehaviour, IUIObject
{
	EZInputDelegate m_Input;
	public void AddInputDelegate(EZInputDelegate del) { m_Input += del; }
	public void RemoveInputDelegate(EZInputDelegate del) { m_Input -= del; }

	/// <summary>The host's tap on this control.</summary>
	public virtual void Tap()
	{
		POINTER_INFO ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP, targetObj = this };
		if (m_Input != null) m_Input(ref ptr);
	}
}

public class UIButton : UIControl { }
public class UIPanelTab : UIControl { }

public class UIRadioBtn : UIControl
{
	public bool Value;
	public override void Tap() { Value = true; base.Tap(); }
}

public class UISlider : UIControl
{
	float m_Value;
	EZValueChangedDelegate m_Changed;
	public float Value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
	public void SetValueChangedDelegate(EZValueChangedDelegate del) { m_Changed = del; }
	/// <summary>The host slides the thumb: the value is set and the delegate told.</summary>
	public void Slide(float value) { Value = value; if (m_Changed != null) m_Changed(this); }
}

public class UIProgressBar : UIControl
{
	public float Value;
}

public class SpriteText : MonoBehaviour
{
	public string Text = string.Empty;
	public Color color = Color.white;
	void Awake() { if (GetComponent<MeshRenderer>() == null) gameObject.AddComponent<MeshRenderer>(); }
}

public class SimpleSprite : MonoBehaviour
{
	void Awake() { if (GetComponent<MeshRenderer>() == null) gameObject.AddComponent<MeshRenderer>(); }
}

public class UIPanelManager : MonoBehaviour
{
	public string CurrentPanel = string.Empty;
	public void BringIn(string panelName) { CurrentPanel = panelName; Debug.Log("[panel] bring in " + panelName); }
	public void Dismiss() { Debug.Log("[panel] dismiss " + CurrentPanel); CurrentPanel = string.Empty; }
}

public class UIListItemContainer : MonoBehaviour, IUIListObject
{
	object m_Data;
	public object Data { get { return m_Data; } set { m_Data = value; } }
}

public class UIScrollList : MonoBehaviour
{
	List<IUIListObject> m_Items = new List<IUIListObject>();
	public IUIListObject SelectedItem;

	/// <summary>Copies the prefab under the list and returns its container.</summary>
	public IUIListObject CreateItem(GameObject prefab)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		go.transform.parent = transform;
		IUIListObject item = go.GetComponent<UIListItemContainer>();
		m_Items.Add(item);
		return item;
	}
	public IUIListObject GetItem(int index) { return m_Items[index]; }
	public int Count { get { return m_Items.Count; } }
}
