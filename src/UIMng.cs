/*
 * Gives the rest of the game one persistent place to reach UI panel scripts and objects. Panels
 * are switched through m_PanelMng, which Start fills by finding UIPanelMng. The modal box pauses
 * play by setting the time scale to 0, and hiding it restores 1. The shop replaces the main camera
 * view and marks SHOP_SCENE.
 */
using UnityEngine;

public class UIMng : MonoBehaviour
{
	public static UIMng m_Instance = null;

    public UIPanelManager m_PanelMng;

    public uiCharacterSelect m_scCharacterSelect;
    public uiMainMenu m_scMainMenu;
    public uiStageReady m_scStageReady;
    public uiMainGame m_scMainGame;
    public uiWind m_scWind;
    public uiScoreBorad m_scScoreBorad;
    public uiBestRecord m_scBestRecord;
    public uiOption m_scOption;
    public uiChallengeResult m_scChallengeResult;
    public uiShop m_scShop;
    public uiPurchase m_scPurchase;
    public uiMessageBox m_scMessageBox;

    public GameObject m_ChanllengeScore;
    public GameObject m_TournamentScore;
    public GameObject m_MessageBox;
    public GameObject m_Shop;
    public GameObject m_Purchase;

    /// <summary>
    /// XmlWrapper instances built from fixed file names when this component is created.
    /// </summary>
    public XmlWrapper m_Xml_SelectGame = new XmlWrapper("SelectGame.xml");
    public XmlWrapper m_Xml_SelectLeague = new XmlWrapper("SelectLeague.xml");
    public XmlWrapper m_Xml_BonusSelectLeague = new XmlWrapper("BonusSelectLeague.xml");

    /// <summary>
    /// Indexed by ARCHER_TYPE values 0 to 8, so its order must match the enum; NONE_ARCHER (9) has
    /// no entry.
    /// </summary>
    public static string[] ms_strNation = 
    { 
        "Korea_N", 
        "Italy_N",
        "Japan_N",
        "China_N", 
        "Russia_N",
        "France_N",
        "Usa_N",
        "UK_N",
        "Korea_N"   // temp USA BOSS
    };
    public static string[] ms_strNationFlag =
    {
        "Korea_flagname",
        "Italy_flagname",
        "Japan_flagname",
        "China_flagname",
        "Russia_flagname",
        "France_flagname",
        "Usa_flagname",
        "UK_flagname",
        "Korea_flagname"   // temp USA BOSS
    };

    static public UIMng GetInstance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(UIMng)) as UIMng;
            }

            if (null == m_Instance)
            {
                GameObject go = new GameObject("UIMng");
                m_Instance = go.AddComponent(typeof(UIMng)) as UIMng;
                Debug.Log("Fail to get Manager Instance");
            }

            return m_Instance;
        }
    }

	void Awake () 
    {
        DontDestroyOnLoad(this);
	}

    public void OnApplicationQuit()
    {
        m_Instance = null;
    }

	void Start () 
    {
        // Overrides any value set in the inspector, so calls made before Start see that value
        // instead.
        m_PanelMng = GameObject.Find("UIPanelMng").GetComponent<UIPanelManager>();

        // The message box starts hidden; showModalBox brings it back.
        m_MessageBox.SetActiveRecursively(false);
	}

    public void viewPanel(string szPanelName)
    {
        m_PanelMng.BringIn(szPanelName);
    }

    void setScore(int setNum)
    {

    }

    /// <summary>
    /// Freezes game time, which also idles PlayMng's skip check. It stores the id and item on the
    /// message box script so its handler knows which prompt is answered.
    /// </summary>
    public void showModalBox(string szText, int id, ItemInfo val)
    {
        Time.timeScale = 0.0f;

		m_MessageBox.transform.localPosition = Vector3.zero;
        m_MessageBox.SetActiveRecursively(true);
        m_MessageBox.GetComponentInChildren<SpriteText>().Text = szText;

        m_scMessageBox.m_ID = id;
        m_scMessageBox.m_SelectItem = val;
    }

    public void hideModalBox()
    {
        m_MessageBox.SetActiveRecursively(false);
        // Always restores speed 1, even if the game ran at double speed before the box opened.
        Time.timeScale = 1.0f;
    }   

    public void showChallengeResult()
    {
        m_PanelMng.Dismiss();
        m_PanelMng.BringIn("pnlChallengeResult");

        m_scChallengeResult.showResult();
    }

	/// <summary>
	/// Hides the main camera while the shop is shown; hideShop shows it again.
	/// </summary>
	public void showShop()
	{
		GetInstance.m_Shop.SetActiveRecursively(true);
		CameraMng.GetInstance.m_MainCamera.SetActiveRecursively(false);
        SceneMng.GetInstance.setPlayScene(SceneMng.PLAY_SCENE.SHOP_SCENE);
	}

	public void hideShop()
	{
        GetInstance.m_Shop.SetActiveRecursively(false);
		CameraMng.GetInstance.m_MainCamera.SetActiveRecursively(true);

	}
}
