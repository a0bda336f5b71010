/*
 * Handles the tutorial's end button: a tap records the current mode's tutorial as seen and moves
 * play to the stage info state.
 */
using UnityEngine;

public class uiTutorial : MonoBehaviour {

	public UIButton m_TutorialEnd;
	
	void Start () {
		m_TutorialEnd.AddInputDelegate(eventTutorialEnd);
	}

	/// <summary>
	/// Marks the tutorial as seen for the current mode: bit 1 tournament, bit 2 challenge.
	/// </summary>
	void eventTutorialEnd(ref POINTER_INFO ptr){
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP){
			Debug.Log("eventTutorialEnd - TAP");
			
			if(PlayMng.GetInstance.getPlayMode() == PlayMng.PLAY_MODE.eTOURNAMENT_MODE)
			{
				GlobalValue.ms_Tutorial.InsertBit(1);
				// The whole mask is saved, so bits from both modes accumulate: after both
				// tutorials the stored value is 3.
				PlayerPrefs.SetInt("Tutorial", (int)GlobalValue.ms_Tutorial.m_dwBitFlag);
			}
			else
			{
				GlobalValue.ms_Tutorial.InsertBit(2);
				PlayerPrefs.SetInt("Tutorial", (int)GlobalValue.ms_Tutorial.m_dwBitFlag);
			}
			
			PlayMng.GetInstance.setPlayState(PlayMng.PLAY_STATE.eSTAGE_INFO);
		}
	}
}
