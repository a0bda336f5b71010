/*
 * Prepares the start of a round by dismissing the current panel and starting the opening camera
 * animation. In tournament mode it also sets the archer and stage sprites and brings in the ready
 * panel, and the match music plays in every mode.
 */
using UnityEngine;

public class uiStageReady : MonoBehaviour {
	public Transform m_Player;
	public Transform m_Other;
	public Transform m_StageNum;
	public GameObject m_Stage;
	public GameObject m_Final;
	
	public void uiPlay()
	{
		UIMng.GetInstance.m_PanelMng.Dismiss();
		CameraMng.GetInstance.PlayCameraAni("CameraSceneStart");
		
		if(PlayMng.GetInstance.m_PlayMode == PlayMng.PLAY_MODE.eTOURNAMENT_MODE)
		{
			m_Player.gameObject.GetComponent<SpriteIndexing>().m_Index = (int)PlayMng.GetInstance.getMyArcher();
			m_Other.gameObject.GetComponent<SpriteIndexing>().m_Index = (int)PlayMng.GetInstance.getOtherArcher();
			
			// Stage 8 shows the final banner at sprite index 8; other stages show the stage banner
			// at index stage minus one, e.g. stage 3 uses index 2.
			if(PlayMng.GetInstance.m_StageNum != 8)
			{
				m_Final.SetActiveRecursively(false);
				m_Stage.SetActiveRecursively(true);
				m_StageNum.gameObject.GetComponent<SpriteIndexing>().m_Index = PlayMng.GetInstance.m_StageNum-1;
			}
			else
			{
				m_Final.SetActiveRecursively(true);
				m_Stage.SetActiveRecursively(false);
				m_StageNum.gameObject.GetComponent<SpriteIndexing>().m_Index = PlayMng.GetInstance.m_StageNum;
			}
			
			BgmMng.GetInstance.Play("QR_MatchBGM");
			
			UIMng.GetInstance.m_PanelMng.BringIn("pnlStageReady");
		}
		else
		{
			BgmMng.GetInstance.Play("QR_MatchBGM");
		}
	}
}
