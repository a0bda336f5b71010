/*
 * Sets up the game selection menu when the component wakes. Six buttons are bound from the
 * SelectGame XML layout and fetched as BaseObject nodes by the same enum index. Each node gets a
 * confirmation popup whose action logs a label and, for most buttons, loads a scene or quits the
 * application, and each button plays its intro animation if the layout defines one.
 */
using UnityEngine;

public partial class uiSelectGame : MonoBehaviour
{
	#region UI컴포넌트명
	// xml의 key값 호칭
	const string bt_Bow = "bt_Bow";
	const string bt_Connect = "bt_Connect";
	const string bt_League = "bt_League";
	const string bt_Quiver = "bt_Quiver";
	const string bt_QuitGame = "bt_QuitGame";
	const string bt_MyPage = "bt_MyPage";
	const string anl_SelectGame = "Anl_SelectGame";
   #endregion  

	// 버튼 설정
    BaseObject m_Bow = null;
    BaseObject m_Connect = null;
    BaseObject m_League = null;
    BaseObject m_Quiver = null;
    BaseObject m_QuitGame = null;
    BaseObject m_MyPage = null;


	void Awake()
	{
        XmlWrapper node = UIMng.GetInstance.m_Xml_SelectGame;

        // 버튼 Bind
		BindObject((int)SELECTGAME_UI.bt_Bow, gameObject, node, bt_Bow);
		BindObject((int)SELECTGAME_UI.bt_Connect, gameObject, node, bt_Connect);
		BindObject((int)SELECTGAME_UI.bt_League, gameObject, node, bt_League);
        BindObject((int)SELECTGAME_UI.bt_Quiver, gameObject, node, bt_Quiver);
		BindObject((int)SELECTGAME_UI.bt_QuitGame, gameObject, node, bt_QuitGame);
		BindObject((int)SELECTGAME_UI.bt_MyPage, gameObject, node, bt_MyPage);

        // GetNode relies on the indices BindObject registered, so binding has to come first.
        m_Bow = GetNode((int)SELECTGAME_UI.bt_Bow);
        m_Connect = GetNode((int)SELECTGAME_UI.bt_Connect);
        m_League = GetNode((int)SELECTGAME_UI.bt_League);
        m_Quiver = GetNode((int)SELECTGAME_UI.bt_Quiver);
        m_QuitGame = GetNode((int)SELECTGAME_UI.bt_QuitGame);
        m_MyPage = GetNode((int)SELECTGAME_UI.bt_MyPage);

        m_Bow.m_Data = new PopupInfo("공방리로 이동합니다. 진행증인 대결은 패배처리 됩니다.", delegate { Debug.Log("공방방"); SPLASH_SYSTEM.CHANGE_SCENE_POST("667.QuibuilderMeung"); });
        // This is the only button whose action just logs, with no scene change or quit.
        m_Connect.m_Data = new PopupInfo("졌잘싸 커넥션으로 이동합니다. 진행중인 대결은 패배처리 됩니다.", delegate { Debug.Log("졌잘싸 커넥션"); });
        m_League.m_Data = new PopupInfo("리그로 이동합니다. 진행중인 대결은 패배처리 됩니다.", delegate { Debug.Log("리그"); SPLASH_SYSTEM.CHANGE_SCENE_POST("13.SelectLeague"); });
        m_Quiver.m_Data = new PopupInfo("화살상점으로 이동합니다. 진행중인 대결은 패배처리 됩니다.", delegate { Debug.Log("화살상점"); SPLASH_SYSTEM.CHANGE_SCENE_POST("08.ArrowQuivers"); });
        // The quit action hands off to QuitSystem instead of loading a scene.
        m_QuitGame.m_Data = new PopupInfo("종료 하시겠습니까?", delegate(){ Debug.Log("게임종료");  QuitSystem.GetInstance.ApplicationQuit(); });
        m_MyPage.m_Data = new PopupInfo("마이페이지로 이동합니다.", delegate { Debug.Log("마이 페이지") ; SPLASH_SYSTEM.CHANGE_SCENE_POST("09.MyPage"); });

        #region anl 적용시
		//에니메이션 클립 찾기
		m_Bow.m_Animation = Util.FindAnimation(node, bt_Bow, anl_SelectGame);
		// FindAnimation can leave a field null when the layout has no clip for that button, which
		// is why every Play below is guarded.
		m_Connect.m_Animation = Util.FindAnimation(node, bt_Connect, anl_SelectGame);
		m_League.m_Animation = Util.FindAnimation(node, bt_League, anl_SelectGame);
		m_Quiver.m_Animation = Util.FindAnimation(node, bt_Quiver, anl_SelectGame);
		m_QuitGame.m_Animation = Util.FindAnimation(node, bt_QuitGame, anl_SelectGame);
		m_MyPage.m_Animation = Util.FindAnimation(node,  bt_MyPage,  anl_SelectGame);

		//체크해서 넣기 에니메이션 적용시
        if (null != m_Bow.m_Animation) m_Bow.m_Animation.Play();
        if (null != m_Connect.m_Animation) m_Connect.m_Animation.Play();
        if (null != m_League.m_Animation) m_League.m_Animation.Play();
        if (null != m_Quiver.m_Animation) m_Quiver.m_Animation.Play();
        if (null != m_MyPage.m_Animation) m_MyPage.m_Animation.Play();
        if (null != m_QuitGame.m_Animation) m_QuitGame.m_Animation.Play();
        #endregion
      
	}
}
