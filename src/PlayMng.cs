/*
 * Runs an archery match as a state machine kept in one persistent singleton. setPlayState records
 * the new PLAY_STATE and does that state's entry work on the two bows, the camera and the UI;
 * Update polls the states that wait on time or touch, and checkState picks the next state after a
 * bow acts. A stage flows from startStage through the tutorial or setStageInfo, a delayed
 * endTournamentInfo or endChallengeInfo and the startMission coroutine into the player's turn.
 * Turns alternate until eSCORE_STATE, whose deadline m_ScoreTime makes Update call nextSet.
 * nextSet starts another set or calls resultOneMatch, which schedules nextStage, allStageClear or
 * endStage with Invoke; backMainMenu cancels those and zeroes the counters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayMng : MonoBehaviour
{
    public enum ARCHER_TYPE
    {
        KOREA_ARCHER = 0, 
        ITALY_ARCHER,
        JAPAN_ARCHER,
        CHINA_ARCHER,
        RUSSIA_ARCHER,
        FRANCE_ARCHER,
        USA_ARCHER,
        UK_ARCHER,
        KOREA_BOSS_ARCHER,  //Same USA BOSS
        NONE_ARCHER,
    };

    public enum PLAY_MODE
    {
        eTOURNAMENT_MODE = 0,
        eCHALLENGE_MODE,
    };

    public enum PLAY_STATE
    {
        ePLAY_WAIT = 0,
        eSTAGE_TUTORIAL,
        eSTAGE_INFO,
        eMY_PLAY_STATE,
        eOTHER_PLAY_STATE,
        eSCORE_STATE,
        eWIN_LOSE_STAGE,
        eFINAL_WIN,
    };

    public enum SelectLeague
    {
        Easy = 0,
        Normal,
        Hard,
    };

    /// <summary>
    /// Cached by GetInstance and cleared in OnApplicationQuit.
    /// </summary>
    public static PlayMng m_Instance = null;

    public SelectLeague m_SelectLeague = SelectLeague.Normal;
    public bool isBonusETC = false;

    public PLAY_MODE m_PlayMode = PLAY_MODE.eTOURNAMENT_MODE;
    
    PLAY_STATE m_PlayState = PLAY_STATE.ePLAY_WAIT;

    /// <summary>
    /// Index of the current set, passed to cBow.setScore; nextSet increments it and nextStage and
    /// backMainMenu zero it.
    /// </summary>
    int m_nPlaySet = 0;     // (0 ~ 2)
    int m_Turn = 0;         // (0 ~ 2)

    /// <summary>
    /// Stays NONE_ARCHER until setMyArcher; it must be below 8 when eFINAL_WIN is entered, because
    /// it indexes the eight-entry m_ClearChar.
    /// </summary>
    ARCHER_TYPE m_SelectArcher = ARCHER_TYPE.NONE_ARCHER;
    ARCHER_TYPE m_OtherArcher = ARCHER_TYPE.RUSSIA_ARCHER;

    [HideInInspector]
    public GameObject m_MyPlayer = null;
    [HideInInspector]
    public GameObject m_OtherPlayer = null;
    [HideInInspector]
    public GameObject m_SelectCharacter = null;
    [HideInInspector]
    public cBow m_MyBow = null;
    [HideInInspector]
    public cBow m_OtherBow = null;
    [HideInInspector]
    public Transform m_NowArrow = null;

    /// <summary>
    /// One flag per regular archer, set when a tournament is won with that archer and counted by
    /// getClearCount.
    /// </summary>
    [HideInInspector]
    public bool[] m_ClearChar = new bool[8];

    public int m_StageNum = 0;
    /// <summary>
    /// Tournament opponent order: decideChallage fills it and setStageInfo reads it at m_StageNum,
    /// one entry per stage.
    /// </summary>
    int[] m_arChallager;

    /// <summary>
    /// Set when a touch begins during the opponent's turn; every setPlayState call clears it.
    /// </summary>
    [HideInInspector]
    public bool m_bOtherPlayerSkip = false;

    public AudioSource m_sndTotal = null;

    /// <summary>
    /// Time.time deadline that Update waits for in eSCORE_STATE before calling nextSet.
    /// </summary>
    float m_ScoreTime = 0.0f;

    /// <summary>
    /// Returns the cached instance, otherwise the first PlayMng in the scene, otherwise a new
    /// GameObject carrying a fresh PlayMng, which is logged.
    /// </summary>
    public static PlayMng GetInstance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(PlayMng)) as PlayMng;
            }

            if (null == m_Instance)
            {
                GameObject go = new GameObject("PlayMng");
                m_Instance = go.AddComponent(typeof(PlayMng)) as PlayMng;
                Debug.Log("Fail to get Manager Instance");
            }

            return m_Instance;
        }
    }

    /// <summary>
    /// Clears the cache so a later GetInstance searches again.
    /// </summary>
    public void OnApplicationQuit()
    {
        m_Instance = null;
    }

    public ARCHER_TYPE getMyArcher()
    {
        return m_SelectArcher;
    }

    public void setMyArcher(ARCHER_TYPE archerType)
    {
        m_SelectArcher = archerType;
    }

    public ARCHER_TYPE getOtherArcher()
    {
        return m_OtherArcher;
    }

    /// <summary>
    /// Also hands the type to the opponent's bow, so m_OtherBow must already be set, which Awake
    /// does.
    /// </summary>
    public void setOtherArcher(ARCHER_TYPE archerType)
    {
        m_OtherArcher = archerType;
        m_OtherBow.setCharacter(m_OtherArcher);
    }

    /// <summary>
    /// Counts the set flags among the first eight; with archers 0 and 3 cleared it returns 2.
    /// </summary>
    public int getClearCount()
    {
        int nCount = 0;

        for (int i = 0; i < 8; i++)
        {
            if (m_ClearChar[i])
                nCount++;
        }

        return nCount;
    }

    public int Turn
    {
        get { return m_Turn; }
        set { m_Turn = value; }
    }

    public PLAY_MODE getPlayMode()
    {
        return m_PlayMode;
    }

    /// <summary>
    /// Exactly one of the two score displays stays active: the tournament one in tournament mode,
    /// the challenge one otherwise.
    /// </summary>
    public void setPlayMode(PLAY_MODE playMode)
    {
        m_PlayMode = playMode;
        if (m_PlayMode == PLAY_MODE.eTOURNAMENT_MODE)
        {
            UIMng.GetInstance.m_ChanllengeScore.SetActiveRecursively(false);
            UIMng.GetInstance.m_TournamentScore.SetActiveRecursively(true);
        }
        else
        {
            UIMng.GetInstance.m_ChanllengeScore.SetActiveRecursively(true);
            UIMng.GetInstance.m_TournamentScore.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Every entry restores normal speed and clears the skip flag first, undoing the double speed
    /// set by Update and the zero speed set by UIMng.showModalBox.
    /// </summary>
    public void setPlayState(PLAY_STATE playState)
    {
        Time.timeScale = 1.0f;

        m_bOtherPlayerSkip = false;

        m_PlayState = playState;
        switch (m_PlayState)
        {
            case PLAY_STATE.ePLAY_WAIT:
                m_MyBow.clear();
                m_OtherBow.clear();
                break;
            case PLAY_STATE.eSTAGE_TUTORIAL: 
                {
                    if (m_PlayMode == PLAY_MODE.eTOURNAMENT_MODE)
                    {
                        UIMng.GetInstance.m_PanelMng.BringIn("pnlGuideCommon2");
                    }
                    else
                        UIMng.GetInstance.m_PanelMng.BringIn("pnlGuideCommon3");
                }
                break;
            case PLAY_STATE.eSTAGE_INFO:
                m_MyBow.clear();
                m_OtherBow.clear();
                // In tournament mode this also moves m_StageNum on to the next opponent.
                setStageInfo();
 
                break;
            case PLAY_STATE.eMY_PLAY_STATE:
                CameraMng.GetInstance.changeCamera("AimCamera");
                m_MyBow.setState(cBow.ARCHER_STATE.eIDLE_RADAY);
                m_OtherBow.setState(cBow.ARCHER_STATE.eWAIT_ARCHER);
                break;
            case PLAY_STATE.eOTHER_PLAY_STATE:
                CameraMng.GetInstance.changeCamera("AimCameraOther");
                CameraMng.GetInstance.PlayOtherPlayerCamera("OpponentAimCamera");
                m_MyBow.setState(cBow.ARCHER_STATE.eWAIT_ARCHER);
                m_OtherBow.setState(cBow.ARCHER_STATE.eIDLE_RADAY);
                break;
            case PLAY_STATE.eSCORE_STATE:
                // Besides deciding the set, resultOneSet sets m_ScoreTime, which Update waits on.
                resultOneSet();
                break;
            case PLAY_STATE.eWIN_LOSE_STAGE:
                break;
            case PLAY_STATE.eFINAL_WIN:
                m_MyBow.finalWin();
                // Marks the player's archer as cleared; see the range rule on m_SelectArcher.
                m_ClearChar[(int)m_SelectArcher] = true;
                GetInstance.m_MyBow.addQBig(0);
                break;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
        // Keeps the width and forces a 480:800 aspect, so a 720-pixel-wide screen is set to 720 by
        // 1200.
        Screen.SetResolution(Screen.width, (int)((Screen.width / 480.0f) * 800.0f), true);

        // Requires objects tagged PLAYER and OTHERPLAYER, each carrying a cBow; without them the
        // GetComponent calls below throw.
        m_MyPlayer = GameObject.FindGameObjectWithTag("PLAYER");
        m_OtherPlayer = GameObject.FindGameObjectWithTag("OTHERPLAYER");
        m_MyBow = m_MyPlayer.GetComponent<cBow>();
        m_OtherBow = m_OtherPlayer.GetComponent<cBow>();

        // Identity order until decideChallage shuffles it.
        m_arChallager = new int[8];
        for(int i=0; i<8; i++)
        {
            m_arChallager[i] = i;
            m_ClearChar[i] = false;
        }
    }

	void Start ()
    {
	}

    void Update()
    {
        if (m_PlayMode == PLAY_MODE.eTOURNAMENT_MODE)
        {
            switch (m_PlayState)
            {
                case PLAY_STATE.eSTAGE_INFO:

                    break;
                case PLAY_STATE.eMY_PLAY_STATE:

                    break;
                case PLAY_STATE.eOTHER_PLAY_STATE:
                    // Skipped while the game is paused at time scale 0. A touch that begins
                    // doubles the speed and raises the skip flag; the speed returns to 1 only when
                    // GetTouchPhase reports no touch, so a held touch keeps double speed.
                    if (Time.timeScale != 0)
                    {
                        TouchPhaseEnum phase;
                        if (TouchManager.GetTouchPhase(0, out phase))
                        {
                            if (phase == TouchPhaseEnum.BEGAN)
                            {
                                m_bOtherPlayerSkip = true;
                                Time.timeScale = 2.0f;
                            }
                        }
                        else
                        {
                            Time.timeScale = 1.0f;
                        }
                    }
                    break;

                case PLAY_STATE.eSCORE_STATE:
                    // Both modes leave the score state only after the delay set in resultOneSet
                    // has passed.
                    if (m_ScoreTime < Time.time)
                    {
                        nextSet();
                    }
                    break;
            }
        }
        else
        {
            switch (m_PlayState)
            {
                case PLAY_STATE.eMY_PLAY_STATE:
                    break;

                case PLAY_STATE.eSCORE_STATE:
                    if (m_ScoreTime < Time.time)
                    {
                        nextSet();
                    }
                    break;
            }
            
        }
    }

    public void checkState(cBow BowOwner)
    {
        if (m_PlayMode == PLAY_MODE.eTOURNAMENT_MODE)
        {
            if ((m_MyBow.m_FireArrowCnt % 3 == 0) && (m_OtherBow.m_FireArrowCnt % 3 == 0))
            {
                setPlayState(PLAY_STATE.eSCORE_STATE);
            }
            else if (m_MyBow == BowOwner)
            {
                setPlayState(PLAY_STATE.eOTHER_PLAY_STATE);
            }
            else
            {
                setPlayState(PLAY_STATE.eMY_PLAY_STATE);
                m_Turn++;
            }
        }
        else
        {
            switch(m_PlayState)
            {
                case PLAY_STATE.eMY_PLAY_STATE:
                    if (m_MyBow.m_ArrowCount == 0)
                    {
                        setPlayState(PLAY_STATE.eSCORE_STATE);
                    }
                    else
                    {
                        // Re-entering the same state re-runs its entry work, readying the player's
                        // bow for the next arrow.
                        setPlayState(PLAY_STATE.eMY_PLAY_STATE);
                    }

                    break;

                case PLAY_STATE.eSCORE_STATE:
                    break;
            }
        }
    }

    /// <summary>
    /// Removes every CArrow in the scene.
    /// </summary>
    public void destroyAllArrow()
    {
        CArrow[] Arrows = FindObjectsOfType(typeof(CArrow)) as CArrow[];
        foreach (CArrow arrow in Arrows)
        {
            // The child tagged EFFECT_EMIT is moved under EffectMng first, so destroying the arrow
            // does not also destroy that effect.
            Transform emittObj = Util.findRecursiveTag(arrow.transform, "EFFECT_EMIT");
            if (emittObj != null)
            {
                emittObj.parent = EffectMng.GetInstance.transform;
            }

            Destroy(arrow.gameObject);
        }
    }

    /// <summary>
    /// Clears the turn, the score display and the arrows. In tournament mode the match ends when
    /// either bow's set score equals 3; otherwise the next set starts straight in the player's turn
    /// without the stage info screen. Challenge mode has a single set, so it always goes to the
    /// match result.
    /// </summary>
    void nextSet()
    {
        m_Turn = 0;

        UIMng.GetInstance.m_scMainGame.clearScore();

        destroyAllArrow();

        if (m_PlayMode == PLAY_MODE.eTOURNAMENT_MODE)
        {
            if (m_MyBow.getSetScore() == 3 || m_OtherBow.getSetScore() == 3)
            {
                resultOneMatch();
            }
            else
            {
                UIMng.GetInstance.m_PanelMng.Dismiss();
                UIMng.GetInstance.m_PanelMng.BringIn("pnlMainGame");
                UIMng.GetInstance.m_scMainGame.setStageNum(++m_nPlaySet);
                setPlayState(PLAY_STATE.eMY_PLAY_STATE);
            }
        }
        else
        {
            resultOneMatch();
        }
    }

    public void decideChallage()
    {
        // Starts from the eight regular archers and shuffles slots 0 to 7. The player's archer is
        // then removed by shifting later entries left, which frees slot 7 for the boss.
        for (int i = 0; i < 8; i++)
            m_arChallager[i] = i;
        // After the shuffle the removal below shifts later entries left, so slot 6 briefly repeats
        // in slot 7 before slot 7 is overwritten. If the player's archer lands in slot 7, nothing
        // shifts.
        Util.suffle(0, 7, m_arChallager);

        for (int i = 0; i < 8; i++)
        {
            if (m_arChallager[i] == (int)m_SelectArcher)
            {
                for (int j = i; j < 7; j++)
                {
                    m_arChallager[j] = m_arChallager[j + 1];
                }
            }
        }

        // Tournament stages read slots 0 to 7 in order, so the boss is the eighth opponent, and
        // m_StageNum reaches 8 only after that stage.
        m_arChallager[7] = (int)ARCHER_TYPE.KOREA_BOSS_ARCHER;
        for (int i = 0; i < 8; i++)
            Debug.Log("Challager = " + m_arChallager[i]);
    }

    /// <summary>
    /// Reads the opponent at m_StageNum and then advances it, so after the eighth stage it equals
    /// 8, which resultOneMatch checks. The end-info call is delayed 4 s in tournament mode and 3 s
    /// in challenge mode; startMission adds 1 s more. A forced generation-0 collection and an asset
    /// unload run while the info screen shows.
    /// </summary>
    void setStageInfo()
    {
        if (m_PlayMode == PLAY_MODE.eTOURNAMENT_MODE)
        {
            setOtherArcher((ARCHER_TYPE)m_arChallager[m_StageNum++]);
            Invoke("endTournamentInfo", 4.0f);
        }
        else // challeng
        {
            Invoke("endChallengeInfo", 3.0f);
        }

        UIMng.GetInstance.m_scStageReady.uiPlay();

        System.GC.Collect(0, System.GCCollectionMode.Forced);
        Resources.UnloadUnusedAssets();
    }

    void endTournamentInfo()
    {
        UIMng.GetInstance.m_scMainGame.setCountry();

        UIMng.GetInstance.m_PanelMng.Dismiss();
        UIMng.GetInstance.m_PanelMng.BringIn("pnlMainGame");

        // Started by name, so StopAllCoroutines in startStage or backMainMenu cancels it.
        StartCoroutine("startMission", PLAY_STATE.eMY_PLAY_STATE);
    }

    void endChallengeInfo()
    {
        UIMng.GetInstance.m_PanelMng.Dismiss();
        UIMng.GetInstance.m_PanelMng.BringIn("pnlMainGame");

        StartCoroutine("startMission", PLAY_STATE.eMY_PLAY_STATE);
    }
      
    IEnumerator startMission(PLAY_STATE state)
    {
        yield return new WaitForSeconds(1.0f);

        setPlayState(state);
    }

    /// <summary>
    /// Tournament scores go to the bow whose target was hit, at the current set and turn; challenge
    /// scores always go to slot 0, 0 of the player's bow.
    /// </summary>
    public void setScore(bool bMyTarget, int score)
    {
        if (m_PlayMode == PLAY_MODE.eTOURNAMENT_MODE)
        {
            if (bMyTarget)
                m_MyBow.setScore(m_nPlaySet, m_Turn, score);
            else
                m_OtherBow.setScore(m_nPlaySet, m_Turn, score);
        }
        else
        {
            m_MyBow.setScore(0, 0, score);
        }
    }

    /// <summary>
    /// A tie goes to the opponent, because only a strictly higher total wins the set: 28 against 28
    /// is a set loss. The tournament scoreboard stays up 4 s, while challenge mode shows the
    /// game-over effect for 2.8 s.
    /// </summary>
    void resultOneSet()
    {
        CameraMng.GetInstance.changeCamera("ScoreCameraPos");

        if (m_PlayMode == PLAY_MODE.eTOURNAMENT_MODE)
        {
            int myScore = UIMng.GetInstance.m_scMainGame.getMyTotalScore();
            int otherScore = UIMng.GetInstance.m_scMainGame.getOtherTotalScore();
            if (myScore > otherScore)
            {
                m_MyBow.winSet();
                m_OtherBow.loseSet();
            }
            else
            {
                m_OtherBow.winSet();
                m_MyBow.loseSet();
            }

            UIMng.GetInstance.m_PanelMng.Dismiss();
            m_sndTotal.Play();
            UIMng.GetInstance.m_PanelMng.BringIn("pnlTotalScoreBoard");
            UIMng.GetInstance.m_scScoreBorad.setScoreBorad();

            m_ScoreTime = Time.time + 4.0f;
        }
        else
        {
            EffectMng.GetInstance.emitUIEffect("eff_GameOver", Vector3.zero);
            m_MyBow.setState(cBow.ARCHER_STATE.eWAIT_ARCHER);
            m_ScoreTime = Time.time + 2.8f;
        }
    }

    void resultOneMatch()
    {
        UIMng.GetInstance.m_PanelMng.Dismiss();

        // Leaving eSCORE_STATE first stops Update from calling nextSet again.
        setPlayState(PLAY_STATE.eWIN_LOSE_STAGE);

        int nMyScore = UIMng.GetInstance.m_scMainGame.getMySetScore();
        int nOtherScore = UIMng.GetInstance.m_scMainGame.getOtherSetScore();


        if (m_PlayMode == PLAY_MODE.eTOURNAMENT_MODE)
        {
            // Set scores are compared strictly, so a tie loses the match. A win after the eighth
            // stage leads to the final victory, any other win to the next stage after 4.5 s, and a
            // loss to endStage after 4 s.
            if (nMyScore > nOtherScore)
            {
                m_MyBow.winMatch();
                m_OtherBow.loseMatch();

                if (m_StageNum == 8)
                {
                    Invoke("allStageClear", 4.5f);
                }
                else
                {
                    Invoke("nextStage", 4.5f);
                }
            }
            else
            {
                m_OtherBow.winMatch();
                m_MyBow.loseMatch();

                Invoke("endStage", 4.0f);
            }
        }
        else
        {
            UIMng.GetInstance.showChallengeResult();
            UIMng.GetInstance.m_scChallengeResult.setChallengeResult(m_MyBow.m_FireArrowCnt, m_MyBow.m_ComboScore, m_MyBow.m_ComboMaxCount, m_MyBow.m_ChallageScore);

            // The record built here is passed to uiBestRecord, which keeps it only if its score
            // beats the stored best.
            QA_RECORD scoreRecord = new QA_RECORD();
            scoreRecord.m_ArrowCount = m_MyBow.m_FireArrowCnt;
            scoreRecord.m_MaxCombo = m_MyBow.m_ComboMaxCount;
            scoreRecord.m_Country = (int)GetInstance.m_SelectArcher;
            scoreRecord.m_Score = m_MyBow.m_ChallageScore;

            UIMng.GetInstance.m_scBestRecord.compareBestRecord(scoreRecord);
        }
    }

    /// <summary>
    /// Zeroes the set and turn for the new opponent; eSTAGE_INFO then picks that opponent from
    /// m_arChallager.
    /// </summary>
    void nextStage()
    {
        m_nPlaySet = m_Turn = 0;
        UIMng.GetInstance.m_scMainGame.setStageNum(m_nPlaySet);

        setPlayState(PLAY_STATE.eSTAGE_INFO);
    }

    /// <summary>
    /// Cancels coroutines and invokes still pending from an earlier run before resetting the
    /// player's transform. Tournament mode reshuffles the opponents and shows the opponent, while
    /// challenge mode hides them. The tutorial check uses bit 1 for tournament and bit 2 for
    /// challenge. m_StageNum is zeroed in backMainMenu, not here.
    /// </summary>
    public void startStage()
    {
        SceneMng.GetInstance.setPlayScene(SceneMng.PLAY_SCENE.MAINGAME_SCENE);

        // start stage
        StopAllCoroutines();
        CancelInvoke();

        iTween.Stop(m_MyPlayer);
        m_MyPlayer.transform.rotation = Quaternion.identity;
        m_MyPlayer.transform.localPosition = Vector3.zero;

        if (m_PlayMode == PLAY_MODE.eTOURNAMENT_MODE)
        {
            decideChallage();
            m_OtherPlayer.SetActiveRecursively(true);

            if (GlobalValue.ms_Tutorial.IsBit(1u) == false) // 아직 보지 못했다.
            {
                setPlayState(PlayMng.PLAY_STATE.eSTAGE_TUTORIAL);
            }
            else
            {
                setPlayState(PlayMng.PLAY_STATE.eSTAGE_INFO);
            }
        }
        else
        {
            m_OtherPlayer.SetActiveRecursively(false);

            if (GlobalValue.ms_Tutorial.IsBit(2u) == false) // 아직 보지 못했다.
            {
                setPlayState(PlayMng.PLAY_STATE.eSTAGE_TUTORIAL);
            }
            else
            {
                setPlayState(PlayMng.PLAY_STATE.eSTAGE_INFO);
            }
        }
    }

    /// <summary>
    /// Reached after a lost match and 7 s after allStageClear; the game-over effect shows only when
    /// the state is not eFINAL_WIN.
    /// </summary>
    void endStage()
    {
        if (m_PlayMode == PLAY_MODE.eTOURNAMENT_MODE)
        {
            if(m_PlayState != PLAY_STATE.eFINAL_WIN)
                EffectMng.GetInstance.emitUIEffect("eff_GameOver", Vector3.zero);

            UIMng.GetInstance.m_PanelMng.Dismiss();
            UIMng.GetInstance.m_PanelMng.BringIn("pnlAllClear");
            m_MyPlayer.transform.GetComponentInChildren<CharacterSet>().endVictory();
        }
    }

    /// <summary>
    /// Timers are cancelled first, so a delayed nextStage, endStage or allStageClear cannot fire
    /// after the return. The player's archer is reset only when a CharacterSet child exists. Then
    /// arrows are destroyed, the stage, set and turn counters are zeroed, and ePLAY_WAIT clears
    /// both bows again before the title panel is shown.
    /// </summary>
    public void backMainMenu()
    {
        StopAllCoroutines();
        CancelInvoke();

        m_MyBow.clear();
        m_OtherBow.clear();

        BgmMng.GetInstance.Play("QR_MenuBGM");
 
        EffectMng.GetInstance.stopEffect("FIRE WORKS");
        EffectMng.GetInstance.stopEffect("eff_Champion", new Vector3(200.0f, 0.0f, 0.0f));

        if (m_MyPlayer.GetComponentInChildren<CharacterSet>())
        {
            m_MyPlayer.transform.rotation = Quaternion.identity;

            m_SelectArcher = ARCHER_TYPE.NONE_ARCHER;
            m_MyBow.setCharacter(ARCHER_TYPE.NONE_ARCHER);
            m_MyBow.setState(cBow.ARCHER_STATE.eWAIT_ARCHER);
        }

        if(m_OtherPlayer.active == true)
        {
            m_OtherBow.setState(cBow.ARCHER_STATE.eWAIT_ARCHER);
        }

        GetInstance.destroyAllArrow();

        m_StageNum = m_nPlaySet = m_Turn = 0;

        setPlayState(PLAY_STATE.ePLAY_WAIT);

        CameraMng.GetInstance.changeCamera("SelectCameraPos");
        UIMng.GetInstance.m_PanelMng.BringIn("pnlTitle");

        SceneMng.GetInstance.setPlayScene(SceneMng.PLAY_SCENE.MAIN_MENU_SCENE);

        System.GC.Collect(0, System.GCCollectionMode.Forced);
    }

    /// <summary>
    /// Enters the final-win state now, shows the champion effect after 3 s and runs endStage after
    /// 7 s, which is 11.5 s after the match result.
    /// </summary>
    void allStageClear()
    {
        setPlayState(PLAY_STATE.eFINAL_WIN);

        Invoke("allStageClearEffect", 3.0f);
        Invoke("endStage", 7.0f);
    }

    void allStageClearEffect()
    {
        EffectMng.GetInstance.emitUIEffect("eff_Champion", Vector3.zero);
    }
}
