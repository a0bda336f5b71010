/*
 * Wires the main menu buttons. Tournament and challenge set the play mode in PlayMng, switch to
 * the archer select scene and log an analytics event through the Android bridge. Option and
 * ranking switch scenes, and exit asks for confirmation through the modal box. One second after
 * Start, Begin brings in the title panel and requests an ad. The share buttons post a fixed
 * invitation text that carries no score.
 */
using UnityEngine;

public class uiMainMenu : MonoBehaviour 
{
	//---------------------------------------
	// Variable 
	//---------------------------------------
	public UIButton		m_Tournament;
	public UIButton		m_Challenge;
	public UIButton		m_Option;
	public UIButton		m_Ranking;
	public UIButton     m_Exit;

	//---------------------------------------
	// Setting FaceBook
	//---------------------------------------	
	public UIButton m_FaceBook;

	//---------------------------------------
	// Setting KaKao
	//---------------------------------------	
	public UIButton m_Kakao;
	
	//---------------------------------------
	// Start_End 
	//---------------------------------------
	// Use this for initialization
	void Start () 
	{
		// Begin is run by name after one second, while the button delegates are registered at
		// once.
		Invoke("Begin", 1.0f);

		m_Tournament.AddInputDelegate(this.eventTournament);
		m_Challenge.AddInputDelegate(this.eventChallenge);
		m_Option.AddInputDelegate(this.eventOption);
		m_Ranking.AddInputDelegate(this.eventRanking);
		m_Exit.AddInputDelegate(this.eventExit);

		m_FaceBook.AddInputDelegate(this.eventFacebook);
		m_Kakao.AddInputDelegate(this.eventKakao);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	//---------------------------------------
	// Method
	//---------------------------------------	
	void Begin()
	{
		UIMng.GetInstance.m_PanelMng.BringIn("pnlTitle");
		AdFresca.GetInstance.ShowAd();
		return;
	}

	void eventTournament(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("eventTournament - TAP");
			
			// The mode is set before the scene changes; the same select scene serves both modes.
			PlayMng.GetInstance.setPlayMode(PlayMng.PLAY_MODE.eTOURNAMENT_MODE);

			// Character Select
			SceneMng.GetInstance.setPlayScene(SceneMng.PLAY_SCENE.SECECT_ARCHER_SCENE);

			// The event is logged after the scene request, only on a tap.
			AndroidManager.AndroidCall("flurry_logEvent", new object[] { "ID_Tournament" });
		}
	}
	
	void eventChallenge(ref POINTER_INFO ptr)
	{
		if  (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("eventChallenge - TAP");

			PlayMng.GetInstance.setPlayMode(PlayMng.PLAY_MODE.eCHALLENGE_MODE);
			
			// Character Select
			SceneMng.GetInstance.setPlayScene(SceneMng.PLAY_SCENE.SECECT_ARCHER_SCENE);

			AndroidManager.AndroidCall("flurry_logEvent", new object[] { "ID_Challenge" });
		}
	}

	void eventOption(ref POINTER_INFO ptr)
	{
		if  (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("eventOption - TAP");
		
			SceneMng.GetInstance.setPlayScene( SceneMng.PLAY_SCENE.OPTION_SCENE );

		}
		return;
	}
	
	void eventRanking(ref POINTER_INFO ptr)
	{
		if  (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("eventRanking - TAP");

			SceneMng.GetInstance.setPlayScene( SceneMng.PLAY_SCENE.RANKING_SCENE );

		}
	}

	void eventExit(ref POINTER_INFO ptr)
	{
		if  (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// eEXIT makes the message box release the Android API and quit on Yes.
			UIMng.GetInstance.showModalBox("Exit Game?", (int)MESSAGE_BOX_ID.eEXIT, null);
		}

		return;
	}


	void onOk(string empty) 
	{

	}

	/// <summary>
	/// Same shutdown as the message box's eEXIT path: release the Android bridge, then quit.
	/// </summary>
	void onYes()
	{
		AndroidManager.ReleaseApi();
		Application.Quit();
	}

	void onNo(string empty)
	{
		// Closes the modal box through UIMng rather than directly.
		UIMng.GetInstance.hideModalBox();
	}

	// Share 
	
	void eventFacebook(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("eventFacebook - TAP");
			// Fixed invitation text; unlike the result screen, no score is included.
			string tmp = "Eureca! I found a very exciting Archery game. Addicting, absorbing and very easy to play! Try the 'Queen's Arrow' now! Highly recommended";
			Facebook.GetInstance.PostMessage(tmp);
		}
		return;
	}

	void eventKakao(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("eventKakao - TAP");

			// Korean-language invitation text, passed with the title, site and link values as the
			// bridge arguments.
			string tmp = "쏘는 맛 있는 양궁, 퀸즈 애로우. 같이 한 게임 어떠세요?";
			AndroidManager.AndroidCall("kakao_sendAppData", new object[] { 
				"Queen's Arrow" , 
				"www.archerygame.example", tmp,
				UIMng.GetInstance.m_scMessageBox.m_KaKaoLink,
				UIMng.GetInstance.m_scMessageBox.m_KaKaoLink});
		}
		return;
	}
}
