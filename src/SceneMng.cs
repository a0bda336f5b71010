/*
 * Tracks which menu or game screen is current in a persistent singleton and handles the Escape
 * key. setPlayScene stores the scene and runs setup for the scenes that need it: the character
 * select reset and the best-record display. Each frame Update checks Escape: an open message box
 * is closed, otherwise a confirmation box is opened. Which box opens depends on where the current
 * scene sits in the PLAY_SCENE order. onYes returns to the main menu through PlayMng.
 */
using UnityEngine;

public class SceneMng : MonoBehaviour 
{

    public enum PLAY_SCENE
    {
        MAIN_MENU_SCENE = 0,
        SECECT_ARCHER_SCENE,
        RANKING_SCENE, 
        OPTION_SCENE, 
        SHOP_SCENE, 
        MAINGAME_SCENE,
        AWORD_SCENE
    };

	public static SceneMng m_Instance = null;
    private PLAY_SCENE m_PlayScene;

    public static SceneMng GetInstance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(SceneMng)) as SceneMng;
            }

            // As in the other managers, a missing instance is created on a new GameObject and
            // logged.
            if (null == m_Instance)
            {
                GameObject go = new GameObject("SceneMng");
                m_Instance = go.AddComponent(typeof(SceneMng)) as SceneMng;
                Debug.Log("Fail to get Manager Instance");
            }

            return m_Instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this);

    }

    public void OnApplicationQuit()
    {
        m_Instance = null;
    }

    public PLAY_SCENE getPlayScene()
    {
        return m_PlayScene;
    }

	public void setPlayScene(PLAY_SCENE PlayScene)
    {
        m_PlayScene = PlayScene;

        switch (m_PlayScene)
        {
            case PLAY_SCENE.MAIN_MENU_SCENE:

                break;

            case PLAY_SCENE.SECECT_ARCHER_SCENE:
                UIMng.GetInstance.m_scCharacterSelect.initial();
                break;
            case PLAY_SCENE.RANKING_SCENE:
                UIMng.GetInstance.m_scBestRecord.setBestRecord();
                break;
            case PLAY_SCENE.OPTION_SCENE:
                break;
            case PLAY_SCENE.MAINGAME_SCENE:
                break;
            case PLAY_SCENE.AWORD_SCENE:
                break;
        }
    }
	
	void Start () 
    {
	}


	void Update ()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // While a message box is open, Escape closes it instead of opening another.
            if (UIMng.GetInstance.m_MessageBox.active == true)
            {
                UIMng.GetInstance.m_scMessageBox.hideModalBox();
            }
            else
            {
                // Depends on declaration order: every scene listed before MAINGAME_SCENE gets the
                // exit prompt, while MAINGAME_SCENE and AWORD_SCENE get the return prompt.
                // Reordering the enum changes this split.
                if (m_PlayScene < PLAY_SCENE.MAINGAME_SCENE)
                {
                    UIMng.GetInstance.showModalBox("Exit Game?", (int)MESSAGE_BOX_ID.eEXIT, null);
                }
                else
                {
                    UIMng.GetInstance.showModalBox("Return Main Menu?", (int)MESSAGE_BOX_ID.eRETURN, null);
                }
            }

        }

        switch (m_PlayScene)
        {
            case PLAY_SCENE.MAIN_MENU_SCENE: break;
            case PLAY_SCENE.SECECT_ARCHER_SCENE: break;
            case PLAY_SCENE.RANKING_SCENE: break;
            case PLAY_SCENE.OPTION_SCENE: break;
            case PLAY_SCENE.MAINGAME_SCENE: break;
            case PLAY_SCENE.AWORD_SCENE: break;
        }
	}

    /// <summary>
    /// Leaves the game for the main menu; all resetting is done by PlayMng.backMainMenu.
    /// </summary>
    void onYes()
    {
        PlayMng.GetInstance.backMainMenu();
    }

    void onNo()
    {
        
    }
}
