/*
 * Sets up the league selection screen when the component wakes. Five buttons are bound from the
 * SelectLeague XML layout, fetched by enum index and given confirmation popups. Three of the
 * popups store the chosen league on PlayMng and load 14.DifficultyLevel, while the others go to
 * the bonus league screen or back to game selection. The four league buttons play their intro
 * animations when the layout provides them.
 */
using UnityEngine;

public partial class uiSelectLeague : MonoBehaviour {

    // xml의 key값 호칭
    const string bt_LeagueSlayHard = "bt_LeagueSlayHard";
    const string bt_LeagueSlay = "bt_LeagueSlay";
    const string bt_LeagueSlayGood = "bt_LeagueSlayGood";
    const string bt_LeagueSlayBoni = "bt_LeagueSlayBoni";
    const string bt_SelectLeagueBack = "bt_SelectLeagueBack";
    const string anl_Selectleague = "Anl_SelectLeague";

    // 버튼 설정
    BaseObject m_SelectLeagueHard = null;
    BaseObject m_SelectLeague = null;
    BaseObject m_SelectLeagueGood = null;
    BaseObject m_SelectLeagueBoni = null;
    BaseObject m_SelectLeagueBack = null;

    void Awake()
    {
        XmlWrapper node = UIMng.GetInstance.m_Xml_SelectLeague;

        // 버튼 Bind
        BindObject((int)SELECTLEAGUE_UI.bt_LeagueSlayHard, gameObject, node, bt_LeagueSlayHard);
        BindObject((int)SELECTLEAGUE_UI.bt_LeagueSlay, gameObject, node, bt_LeagueSlay);
        BindObject((int)SELECTLEAGUE_UI.bt_LeagueSlayGood, gameObject, node, bt_LeagueSlayGood);
        BindObject((int)SELECTLEAGUE_UI.bt_LeagueSlayBoni, gameObject, node, bt_LeagueSlayBoni);
        BindObject((int)SELECTLEAGUE_UI.bt_SelectLeagueBack, gameObject, node, bt_SelectLeagueBack);

        // Nodes are fetched by the same indices used to bind them, so this block must follow the
        // BindObject calls.
        m_SelectLeagueHard = GetNode((int)SELECTLEAGUE_UI.bt_LeagueSlayHard);
        m_SelectLeague = GetNode((int)SELECTLEAGUE_UI.bt_LeagueSlay);
        m_SelectLeagueGood = GetNode((int)SELECTLEAGUE_UI.bt_LeagueSlayGood);
        m_SelectLeagueBoni = GetNode((int)SELECTLEAGUE_UI.bt_LeagueSlayBoni);
        m_SelectLeagueBack = GetNode((int)SELECTLEAGUE_UI.bt_SelectLeagueBack);

        // The choice is written to the PlayMng singleton, not to this component, before the scene
        // change.
        m_SelectLeagueHard.m_Data = new PopupInfo("최강 대회로 이동합니다. 진행중인 대결은 패배처리 됩니다.", delegate 
        { 
            PlayMng.GetInstance.m_SelectLeague = PlayMng.SelectLeague.Hard;
            SPLASH_SYSTEM.CHANGE_SCENE_POST("14.DifficultyLevel"); 
        });
        
        // Despite its field name, this button selects the Normal league.
        m_SelectLeague.m_Data = new PopupInfo("챔피언 대회로 이동합니다. 진행중인 대결은 패배처리 됩니다.", delegate 
        {
            PlayMng.GetInstance.m_SelectLeague = PlayMng.SelectLeague.Normal;
            SPLASH_SYSTEM.CHANGE_SCENE_POST("14.DifficultyLevel"); 
        });

        // The button named Good selects the Easy league.
        m_SelectLeagueGood.m_Data = new PopupInfo("정예 대회로 이동합니다. 진행중인 대결은 패배처리 됩니다.", delegate 
        {
            PlayMng.GetInstance.m_SelectLeague = PlayMng.SelectLeague.Easy;
            SPLASH_SYSTEM.CHANGE_SCENE_POST("14.DifficultyLevel"); 
        });

        // The bonus button leaves PlayMng's league choice as it was and goes to the bonus league
        // selection scene.
        m_SelectLeagueBoni.m_Data = new PopupInfo("보너스 대회로 이동합니다. 진행중인 대결은 패배처리 됩니다.", delegate
        {
            SPLASH_SYSTEM.CHANGE_SCENE_POST("12.BonusLeagueSelect"); 
        });

        // Back leads to the 00.SelectGame scene.
        m_SelectLeagueBack.m_Data = new PopupInfo("공방방으로 이동합니다. 진행중인 대결은 패배처리 됩니다.", delegate 
        { 
            SPLASH_SYSTEM.CHANGE_SCENE_POST("00.SelectGame"); 
        });

        #region anl 적용시
        //에니메이션 클립 찾기
        m_SelectLeagueHard.m_Animation = Util.FindAnimation(node, bt_LeagueSlayHard, anl_Selectleague);
        // The back button gets no animation lookup, so only the four league buttons can play an
        // intro animation.
        m_SelectLeague.m_Animation = Util.FindAnimation(node, bt_LeagueSlay, anl_Selectleague);
        m_SelectLeagueGood.m_Animation = Util.FindAnimation(node, bt_LeagueSlayGood, anl_Selectleague);
        m_SelectLeagueBoni.m_Animation = Util.FindAnimation(node, bt_LeagueSlayBoni, anl_Selectleague);

        //체크해서 넣기 에니메이션 적용시
        if (null != m_SelectLeagueHard.m_Animation) m_SelectLeagueHard.m_Animation.Play();
        if (null != m_SelectLeague.m_Animation) m_SelectLeague.m_Animation.Play();
        if (null != m_SelectLeagueGood.m_Animation) m_SelectLeagueGood.m_Animation.Play();
        if (null != m_SelectLeagueBoni.m_Animation)  m_SelectLeagueBoni.m_Animation.Play();
        #endregion
    }
}
