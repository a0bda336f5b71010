/*
 * Holds wind display references; its Start and Update do nothing.
 */
using UnityEngine;

public class uiWind : MonoBehaviour {

	public SpriteText m_WindPower;
	public UIButton m_WindDir;
	public GameObject m_WindPanel;
	
	void Start()
	{
	}
	
	void Update () 
	{
	}
}
