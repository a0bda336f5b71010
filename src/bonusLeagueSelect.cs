/*
 * Builds the bonus league selection screen when the component wakes. Three arrow buttons and a
 * back button are bound from the bonus-select XML layout, and their BaseObject nodes are fetched
 * by the same enum index. Each node then gets a confirmation popup with an action, and each arrow
 * button starts its intro animation if the layout defines one.
 */
using UnityEngine;

public partial class bonusLeagueSelect : MonoBehaviour {

    const string bt_Arrow03 = "bt_Arrow03";
    const string bt_Arrow05 = "bt_Arrow05";
    const string bt_Arrow07 = "bt_Arrow07";
    const string bt_Back = "bt_Back";
    const string anl_ArrowBonus = "Anl_ArrowBonus";

    BaseObject m_Arrow03 = null;
    BaseObject m_Arrow05 = null;
    BaseObject m_Arrow07 = null;
    BaseObject m_Back = null;

	// Use this for initialization
	void Awake()
	{
        XmlWrapper node = UIMng.GetInstance.m_Xml_BonusSelectLeague;

        // 버튼 Bind

		BindObject((int)BONUSSELECT_UI.bt_Arrow03, gameObject, node, bt_Arrow03);
        BindObject((int)BONUSSELECT_UI.bt_Arrow05, gameObject, node, bt_Arrow05);
        BindObject((int)BONUSSELECT_UI.bt_Arrow07, gameObject, node, bt_Arrow07);
        BindObject((int)BONUSSELECT_UI.bt_Back, gameObject, node, bt_Back);
        
        // GetNode looks nodes up by the index that BindObject registered, so the four BindObject
        // calls must run first.
        m_Arrow03 = GetNode((int)BONUSSELECT_UI.bt_Arrow03);
        m_Arrow05 = GetNode((int)BONUSSELECT_UI.bt_Arrow05);
        m_Arrow07 = GetNode((int)BONUSSELECT_UI.bt_Arrow07);
        m_Back = GetNode((int)BONUSSELECT_UI.bt_Back);
        
        //버튼 정보
        m_Arrow03.m_Data = new PopupInfo("층간 소음에 유의해 주시기 바랍니다", delegate { PlayMng.GetInstance.isBonusETC = false; SPLASH_SYSTEM.CHANGE_SCENE_POST("11.SelectCharacter"); });
        // All three arrow buttons share one message and one action: clear PlayMng's isBonusETC
        // flag and load 11.SelectCharacter. Only the back button leads elsewhere, to
        // 13.SelectLeague.
        m_Arrow05.m_Data = new PopupInfo("층간 소음에 유의해 주시기 바랍니다", delegate { PlayMng.GetInstance.isBonusETC = false; SPLASH_SYSTEM.CHANGE_SCENE_POST("11.SelectCharacter"); });
        m_Arrow07.m_Data = new PopupInfo("층간 소음에 유의해 주시기 바랍니다", delegate { PlayMng.GetInstance.isBonusETC = false; SPLASH_SYSTEM.CHANGE_SCENE_POST("11.SelectCharacter"); });
        m_Back.m_Data = new PopupInfo("리그 선택 페이지로 이동합니다", delegate { SPLASH_SYSTEM.CHANGE_SCENE_POST("13.SelectLeague"); });
        
		#region anl 적용시
		//에니메이션 클립 찾기
		m_Arrow03.m_Animation = Util.FindAnimation(node, bt_Arrow03, anl_ArrowBonus);
        // The back button gets no animation lookup. FindAnimation can leave a field null, which is
        // why each Play below is guarded.
        m_Arrow05.m_Animation = Util.FindAnimation(node, bt_Arrow05, anl_ArrowBonus);
        m_Arrow07.m_Animation = Util.FindAnimation(node, bt_Arrow07, anl_ArrowBonus);
		//체크해서 넣기 에니메이션 적용시
		 
        if (null != m_Arrow03.m_Animation) m_Arrow03.m_Animation.Play();
        if (null != m_Arrow05.m_Animation) m_Arrow05.m_Animation.Play();
        if (null != m_Arrow07.m_Animation) m_Arrow07.m_Animation.Play();
        #endregion
	}
}
