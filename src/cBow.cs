/*
 * Drives one archer, either the local player or the opponent, through a shot cycle kept in
 * m_ArcherState. setState(eIDLE_RADAY) resets the countdown and equips a new arrow, then a
 * coroutine moves to ePUSH_ARCHER after 1.3 s. From there the player's BowAim, or aimAI for the
 * opponent, leads to eAIM_ARCHER. While aiming, Update calls aim() every frame until a time limit
 * calls setState(eFIRE_ARCHER), which launches the arrow. Scores come back through setScore, which
 * records tournament sets or adds combo-weighted challenge points, and the bonus currency is saved
 * to a binary file beside the clear flags.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cBow : MonoBehaviour
{
    /// <summary>
    /// Seconds of aiming before aim() forces the local player's shot. A value of 0 or less turns
    /// the forced shot off.
    /// </summary>
    public float m_LimitPushTime = 3;                              //3초후 자동 발사
    public int m_ArrowCount = 15;
    public float m_FireStrength = 25;
    public float m_Bip001Spine1RotSpeed = 10;

    public int m_TestScore = -1;
    /// <summary>
    /// The declared order follows one shot: ready, push, aim, fire, flight. eWAIT_ARCHER is the
    /// resting state between turns.
    /// </summary>
    public enum ARCHER_STATE
    {
        eIDLE_RADAY = 0,            //다음 화살 준비
        ePUSH_ARCHER,               //쏘기 준비 상자를 돌린다.

        eAIM_ARCHER,                //조준		
        eAIM_END_ARCHER,            //조준 감소    //활 치고 돌아옴
        eFIRE_ARCHER,               //발사
        eARROW_FLY_ARCHER,         //별표 이동 중 
       
        eWAIT_ARCHER,           //카메라 움직일때
    }
    /// <summary>
    /// A new archer starts at rest, so Update does nothing until setState starts a turn.
    /// </summary>
    public ARCHER_STATE m_ArcherState = ARCHER_STATE.eWAIT_ARCHER;

    public enum CAMERA_TYPE
    {
        eINFO_CAMERA = 0,
        eBOW_CAMERA,
        eARROW_CAMERA,
    }
    //static for dll
    static public bool m_ChangeCamera = true;

    #region Property
    /// <summary>
    /// Assigning through this property only changes the field. Unlike setState, it runs none of the
    /// transition side effects.
    /// </summary>
    public ARCHER_STATE state
    {
        get
        {
            return m_ArcherState;
        }
        set
        {
            m_ArcherState = value;
        }
    }
    #endregion

    public Transform m_camMain;         //메인 카메라
    public AudioSource m_sndPush;       //화살 메기기 오디오
    public AudioSource m_sndFire;       //화살 발사 오디오
    public AudioSource m_sndVictroy;    //승리 오디오
    public AudioSource m_sndLose;       //패배 오디오
    public AudioSource m_sndClear;      //우승 오디오
    public AudioSource m_snd3Limit;     //시간제한 3초 경고음

    /// <summary>
    /// Arrow prefab. equipArrow clones a new copy from it for every shot.
    /// </summary>
    public Transform m_tmArrow = null;
    /// <summary>
    /// The cloned arrow holder for the current shot. It is parented to the bow bone until fireArrow
    /// detaches the arrow and destroys the holder.
    /// </summary>
    Transform m_tmReloadArrow = null;
    /// <summary>
    /// Seconds spent in the aim state. Reset to 0 on each ready and by clear().
    /// </summary>
    float m_PushTime = 0;
    public bool m_MyPlayer = true;

    string m_ArrowFireEffect = string .Empty;
    string m_ArrowHitEffect = string .Empty;
    /// <summary>
    /// Equipped bow. setBow replaces it, and setCharacter reads its mesh name.
    /// </summary>
    BowInfo m_BowInfo = new BowInfo();
    /// <summary>
    /// Base scale of the aim reticle. startAimUICamera adds the difficulty's aim value to it.
    /// </summary>
    float m_AimScale = 1.0f;            //조준점 크기
    [HideInInspector]
    public float m_AddWindAngle =0.0f;    //바람방향 각도 추가
    [HideInInspector]
    public float m_MaxWindPower =10.0f;     //최대 바람세기 수정
    [HideInInspector]
    public float m_AddBreathPower = 0.0f;       //흔들림 감소
    [HideInInspector]
    public float m_AddArrowGauge = 0.0f;        //화살 보너스 증가 수정



    public float m_MoveSpeed = 0;
    public float m_RotSpeed = 6;
    [HideInInspector]
    public int m_FireArrowCnt = 0;
    /// <summary>
    /// Fractional progress toward a bonus arrow. checkArrowGauge adds to it and trades each full
    /// 1.0 for one arrow.
    /// </summary>
    float m_ArrowGauge = 0;
    /// <summary>
    /// Bone the equipped arrow is spawned at and attached to.
    /// </summary>
    Transform m_Start = null;
    /// <summary>
    /// Seconds the opponent waits in the aim state before firing.
    /// </summary>
    public float m_OtherFireCycle = 2;
    public float m_PushFOV = 14.0f;


    MouseLook m_MouseLook = null;
    BowAim m_BowAim = null;
    Animation m_Animation = null;


    [HideInInspector]
    public int m_ChallageScore = 0;             //챌린지 모드 점수
    [HideInInspector]
    public int m_ComboScore = -1;             //챌린지 모드 데이터 점수
    [HideInInspector]
    public int m_ComboCount = 0;                //콤보중
    public int m_ComboMaxCountScore = -1;       //최대콤보 당시 해당 점수
    public int m_ComboMaxCount = 0;             //최대콤보

    /// <summary>
    /// Tournament scores indexed [set][turn], 5 sets of 3 turns, filled by setScore.
    /// </summary>
    int[][] m_Score = new int[5][];
    int m_SetScore = 0;
    /// <summary>
    /// Set once the countdown label's blinking tween starts, so aim() does not start a new tween
    /// every frame. Cleared when the shot fires.
    /// </summary>
    bool m_RemainTimeBlending = false;

    public int m_QBig = 0;                             //구로통 100냥
    string m_DBFileName = null;
    /// <summary>
    /// Remembers which countdown beeps (bits 4, 2 and 1) have played in the current shot.
    /// </summary>
    CTBitFlag m_LimitTimeState = null;

    void Start()
    {
        // The inner arrays must exist before setScore or clear index into them.
        for (int i = 0; i < 5; i++)
            m_Score[i] = new int[3];

        // The opponent's rig has no AimCamera, so the search falls back to AimCameraOther.
        m_camMain = Util.findRecursive( transform ,"AimCamera");
        if (null == m_camMain)
            m_camMain = Util.findRecursive( transform ,"AimCameraOther");

        m_Start = Util.findRecursive(transform, "ARROW_bone");
        m_Animation = ( transform.GetComponentInChildren<Animation>());

        //구료통
        if (m_MyPlayer)
        {
            // The save holds the currency value first, then 8 clear flags. setQBig writes them
            // back in the same order.
            m_DBFileName = Application.persistentDataPath + "/Bridario.qr";
            cBinaryFileSystem cFystem = new cBinaryFileSystem();
            if (cFystem.create(m_DBFileName, true) == true)    //종료시 꺼질수있도록
            {
                cFystem.read(ref m_QBig);
                for (int i = 0; i < 8; i++)
                    PlayMng.GetInstance.m_ClearChar[i] = cFystem.read();
            }
            cFystem.close();
            // Pushes the loaded value to the shop labels and rewrites the save file right away.
            setQBig(m_QBig);
        }

        // Index 0 is the fired arrow's forward direction. Index 1 and index 2 are its placement
        // for the local player and the opponent, with mirrored X.
        m_vecFire[0] = new Vector3(0.0f, 0.08f, 0.99f);
        m_vecFire[1] = new Vector3(3.0f, 1.44f, 4.46f);
        m_vecFire[2] = new Vector3(-3.0f, 1.44f, 4.46f);
        m_qnFire = new Quaternion(-0.0414f, -0.0017f, -0.0057f, 0.9991f);
      
        // The two target centres setAimPos aims at. The opponent aims at TargetCenterOther.
        m_AITarget = GameObject.Find("TargetCenterOther");
        m_MyTarget = GameObject.Find("TargetCenterMy");
        if(m_MyPlayer)
        {
            m_MouseLook = m_camMain.GetComponent<MouseLook>();
            m_BowAim = GameObject.FindGameObjectWithTag("INPUTMNG").GetComponentInChildren<BowAim>();
            setCharacter(PlayMng.GetInstance.getMyArcher());
        }
        else
        {
            setCharacter(PlayMng.GetInstance.getOtherArcher());
        }

        m_LimitTimeState = new CTBitFlag();
    }

    /// <summary>
    /// Walks the character from SelectStartPos to SelectEndPos over one second, playing WALK, for
    /// the character selection screen.
    /// </summary>
    public void setSelectAni()
    {
        // Stops earlier coroutines and tweens so that repeated calls do not stack timed animations
        // or competing moves.
        this.StopAllCoroutines();
        iTween.Stop(gameObject);

        Hashtable ho = new Hashtable();
        Transform start = GameObject.Find("SelectStartPos").transform;
        transform.position = start.position;
        transform.rotation = start.rotation;
        ho.Add("from", transform.position);
        ho.Add("to", GameObject.Find("SelectEndPos").transform.position);
        ho.Add("time", 1f);
        ho.Add("onupdate", "characterSelectAni");
        ho.Add("onComplete", "characterSelectAniComplete");
        iTween.ValueTo(gameObject, ho);

        setAnimation("WALK");
    }

    void characterSelectAni(Vector3 pos)
    {
        this.transform.position = pos;
    }

    /// <summary>
    /// The three coroutines start together, so their delays all count from this moment: ACTION at
    /// 0.5 s, FIRE at 2.5 s and back to IDLE at 3.2 s.
    /// </summary>
    void characterSelectAniComplete()
    {
        setAnimation("IDLE");
        transform.rotation = Quaternion.AngleAxis(180.0f, Vector3.up);

        this.StartCoroutine(startAnimation("ACTION", .5f));
        this.StartCoroutine(startAnimation("FIRE", 2.5f));
        this.StartCoroutine(startAnimation("IDLE", 3.2f));
    }

    System.Collections.IEnumerator startAnimation(string strAniName, float time)
    {
        yield return new WaitForSeconds(time);
        setAnimation(strAniName);
    }









    /// <summary>
    /// Stores the new state and runs its entry action once. Per-frame work for the state happens in
    /// Update.
    /// </summary>
    public void setState( ARCHER_STATE stateVal )
    {
        m_ArcherState = stateVal;

        switch( m_ArcherState )
        {
        case ARCHER_STATE.eIDLE_RADAY:
        //----------------------화살 장전--------------------
            //바람 초기 설정
            m_PushTime = 0;
            // The countdown label restarts at 10 and white for each shot, and the beep bits are
            // cleared so all three warnings can play again.
            UIMng.GetInstance.m_scMainGame.m_RemainTime.Text = "10";
            UIMng.GetInstance.m_scMainGame.m_RemainTime.color = Color.white;
            m_LimitTimeState.RemoveAllBit();
            if (m_MyPlayer)
            {
                if (PlayMng.PLAY_MODE.eCHALLENGE_MODE == PlayMng.GetInstance.getPlayMode())
                {
                    //이전 화살 제거
                    PlayMng.GetInstance.destroyAllArrow();

                    if(1 == m_ArrowCount)
                        //화살 1발 - 훈련 들어갑니다
                        EffectMng.GetInstance.emitUIEffect("eff_LastShot", Vector3.zero);
                    else
                        //준비하세요
                        EffectMng.GetInstance.emitUIEffect("eff_READY", Vector3.zero);


                    // Raises difficulty only after m_StartArrowCount shots, when (fired + 1) mod
                    // m_CycleArrowCount is 2. With start 3 and cycle 5, fired count 6 gives 7 mod
                    // 5 = 2 and raises it, but fired count 1 is below start and is skipped. A
                    // cycle of 2 or less can never leave remainder 2.
                    if( m_FireArrowCnt >= LevelOfDifficulty.GetInstance.m_StartArrowCount)
                    {
                        if ((m_FireArrowCnt+1) % LevelOfDifficulty.GetInstance.m_CycleArrowCount == 2)
                        {
                            LevelOfDifficulty.GetInstance.setDifficulty();
                        }
                    }
                }
                else
                {
                    //당신의 차례
                    EffectMng.GetInstance.emitUIEffect("eff_PlayerTurn", Vector3.zero);
                }
            }
            else
            {
                EffectMng.GetInstance.emitUIEffect("eff_OpponentTurn", Vector3.zero);
            }

            // Every turn gets a fresh arrow before the 1.3 s delay to the push state.
            equipArrow();


            // The coroutine is started by name with the next state as its argument.
            // StopAllCoroutines in eWAIT_ARCHER or clear() cancels this pending transition.
            this.StartCoroutine("coroutineSetState", ARCHER_STATE.ePUSH_ARCHER);
            if (m_MyPlayer)
                m_MouseLook.startWind();
            break;

        case ARCHER_STATE.ePUSH_ARCHER:
            //----------------------쏘기 조준--------------------
            if (m_MyPlayer)
                m_BowAim.enabled = true;
            else
                aimAI();

            break;

        // Entered from BowAim for the player or from aimAI for the opponent. With arrows left it
        // readies the arrow, and for the player it also starts the zoom-in.
        case ARCHER_STATE.eAIM_ARCHER:
            //----------------------조준-----------------------
            if (m_ArrowCount > 0)
            {
                pushArrow(1.0f);

                if (m_MyPlayer)
                {
                    //기등자 로그인씬 재접속 후 당신의 차례 계속 뜸 현상 수정.
                    EffectMng.GetInstance.stopEffect("eff_PlayerTurn");
                    startAimUICamera();
                }
            }
            else
            {
                Debug.LogError("Arrow Empty");
            }
            break;

        // For the player, aim input and the countdown blinking stop before the arrow leaves. The
        // label is greyed so it no longer reads as a live timer.
        case ARCHER_STATE.eFIRE_ARCHER:
            //----------------------화살 날림-----------------------
            if (true == m_MyPlayer)
            {
                iTween.Stop(gameObject);

                m_MouseLook.endAim();
                m_BowAim.endAim();

                //남은시간 blending 멈춤
                m_RemainTimeBlending = false;
                UIMng.GetInstance.m_scMainGame.m_RemainTime.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f, 1);
                iTween.Stop(UIMng.GetInstance.m_scMainGame.m_RemainTime.gameObject);
            }

            fireArrow();
            //화살 발사되어 남은 시간 무제한
            UIMng.GetInstance.m_scMainGame.m_RemainTime.color = Color.white;
            break;

        case ARCHER_STATE.eARROW_FLY_ARCHER:
            break;
        // Cancels pending coroutines, Invoke timers and tweens so that no delayed state change
        // fires after the turn has ended.
        case ARCHER_STATE.eWAIT_ARCHER:
            //----------------------가만히 있음-----------------------
			this.StopAllCoroutines();

			CancelInvoke(); //비기던가 뒤로가던가에서 타이머에 실행이 아직 돼고 있음 
			
            iTween.Stop(gameObject);

            if (m_MyPlayer)
            {
                m_MouseLook.endAim();
                m_BowAim.endAim();
            }
            setAnimation("IDLE");
            break;
        }
    }

    /// <summary>
    /// Waits 1.3 s, then enters the given state. Used only to move from ready to push.
    /// </summary>
    IEnumerator coroutineSetState(ARCHER_STATE state)
    {
        yield return new WaitForSeconds(1.3f);
        this.setState(state);
    }

    /// <summary>
    /// Only the aim state does work each frame. Flight and wait call wait(), which is empty.
    /// </summary>
    void Update()
    {
        switch( m_ArcherState )
        {
        case ARCHER_STATE.eIDLE_RADAY:
            break;

        case ARCHER_STATE.ePUSH_ARCHER:
            break;

        case ARCHER_STATE.eAIM_ARCHER:
            aim();
            break;

        case ARCHER_STATE.eFIRE_ARCHER:
            break;

        case ARCHER_STATE.eARROW_FLY_ARCHER:
            wait();
            break;

        case ARCHER_STATE.eWAIT_ARCHER:
            wait();
            break;
        }
    }

    public void setArrowEffect(string fireEffect , string hitEffect)
    {
        m_ArrowFireEffect = fireEffect;
        m_ArrowHitEffect = hitEffect;
    }

    //장비룸에서 선택한 활 세팅
    public void setBow(BowInfo bowInfo)
    {       
        // The bow mesh on the character is swapped before the attribute values are read.
        m_BowInfo = bowInfo;
        transform.GetComponentInChildren<CharacterSet>().setBowMesh(m_BowInfo.m_AttatchBowName);
 

         //갯수만큼 루프
         int nCount = m_BowInfo.m_AttributeList.Count;
         // Every modifier goes back to its default first, so an attribute missing from the new bow
         // does not keep the old bow's value.
         m_AimScale = 1.0f;
         m_AddWindAngle = 0.0f;
         m_MaxWindPower = 10.0f;
         m_AddBreathPower = 0.0f;
         m_AddArrowGauge = 0.0f;
         // Each attribute overwrites its field, so if one attribute appears twice, the later entry
         // wins.
         for(int i = 0; i < nCount; ++i)
         {
             switch(m_BowInfo.m_AttributeList[i].m_Attribute)
             {
             case BowAttribute.ATTRIBUTE.Aim:
                 m_AimScale = m_BowInfo.m_AttributeList[i].m_Value;
                 break;
             
             case BowAttribute.ATTRIBUTE.WindDirRange:
                 m_AddWindAngle =m_BowInfo.m_AttributeList[i].m_Value;
                 break;


             case BowAttribute.ATTRIBUTE.WindPower:
                 m_MaxWindPower =m_BowInfo.m_AttributeList[i].m_Value;
                 break;

             
             case BowAttribute.ATTRIBUTE.BreathPower:
                 m_AddBreathPower = m_BowInfo.m_AttributeList[i].m_Value;
                 break;
             
             case BowAttribute.ATTRIBUTE.ArrowGauge:
                 m_AddArrowGauge = m_BowInfo.m_AttributeList[i].m_Value;
                 break;
             }
         }
    }

    /// <summary>
    /// Replaces any arrow still held from the previous turn with a new clone of the prefab.
    /// </summary>
    void equipArrow()
    {
        if (null != m_tmReloadArrow)
            Destroy(m_tmReloadArrow.gameObject);

        Vector3 pos = m_Start.transform.position;
        // The clone's rotation combines the bone's rotation with the prefab's own. It is parented
        // to the bone below so that it follows the draw animation until fired.
        m_tmReloadArrow = (Transform)Instantiate(m_tmArrow, pos, m_Start.transform.rotation * m_tmArrow.transform.rotation);
        // Holder and arrow are named from the fired count, for example "Arrow4" before the fifth
        // shot.
        m_tmReloadArrow.name = "Arrow" + m_FireArrowCnt;
        m_tmReloadArrow.GetChild(0).name = m_tmReloadArrow.name;
        m_tmReloadArrow.GetComponentInChildren<CArrow>().setOwenr(m_MyPlayer);
        m_tmReloadArrow.GetComponentInChildren<CArrow>().setEffect(m_ArrowFireEffect, m_ArrowHitEffect);

        //부모셋팅
        m_tmReloadArrow.transform.parent = m_Start.transform;

        if (m_MyPlayer)
            m_tmReloadArrow.GetComponentInChildren<CArrow>().tag = "ARROW_MY";
        else
            m_tmReloadArrow.GetComponentInChildren<CArrow>().tag = "ARROW_OTHER";
    }

    /// <summary>
    /// Plays the draw sound and the ACTION animation.
    /// </summary>
    public void pushArrow(float fPushPower)
    {
        m_sndPush.Play();
        setAnimation("ACTION");

        // The arrow's bodies are put to sleep with gravity off, so they hang on the bow until
        // fireArrow releases them.
        Rigidbody[] objList = m_tmReloadArrow.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody obj in objList)
        {
            obj.rigidbody.Sleep();
            obj.rigidbody.useGravity = false;
        }
    }

    /// <summary>
    /// Called every frame in the aim state. It advances the timer, updates the countdown display
    /// and warnings, then updates the aim point and decides whether to fire.
    /// </summary>
    public void aim()
    {
        m_PushTime += Time.deltaTime;

        // The display counts down from 10 and is shown with one decimal. After 6.5 s of aiming it
        // reads "3.5".
        float remainTime = 10 - m_PushTime;
        UIMng.GetInstance.m_scMainGame.m_RemainTime.Text = string.Format("{0:F1}", remainTime);


        // Below 4 s the label starts blinking once. Below 6 s it turns red, and otherwise it stays
        // white.
        if (remainTime < 4.0f)          //3초 경고
        {
            if (!m_RemainTimeBlending)
            {
                Hashtable ho = new Hashtable();
                ho.Add("looptype", iTween.LoopType.pingPong);
                ho.Add("easetype", iTween.EaseType.easeOutExpo);
                ho.Add("time", 0.33f);
                ho.Add("alpha", 0.25);
                iTween.FadeTo(UIMng.GetInstance.m_scMainGame.m_RemainTime.gameObject, ho);
                m_RemainTimeBlending = true;
            }


            // Because of the else-if chain, at most one beep plays per frame. Each beep plays once
            // per shot, on crossing 3, 2 and 1 s, and the hurry effect comes with the first.
            if (!m_LimitTimeState.IsBit(1) && remainTime < 1.0f)
            {
                m_LimitTimeState.InsertBit(1);
                m_snd3Limit.Play();
            }
            else if (!m_LimitTimeState.IsBit(2) && remainTime < 2.0f)
            {
                m_LimitTimeState.InsertBit(2);
                m_snd3Limit.Play();
            }
            else if (!m_LimitTimeState.IsBit(4) && remainTime < 3.0f)
            {
                m_LimitTimeState.InsertBit(4);
                m_snd3Limit.Play();
                EffectMng.GetInstance.emitUIEffect("eff_Hurry", Vector3.zero);
            }
        }
        else if (remainTime < 6.0f)          //2초 빨간색
        {
            UIMng.GetInstance.m_scMainGame.m_RemainTime.color = Color.red;
        }
        else
        {
            UIMng.GetInstance.m_scMainGame.m_RemainTime.color = Color.white;
        }

        if (m_MyPlayer)
        {
            RaycastHit hit;
            // Layer 8 only, at any distance.
            int layerMask = (1 << 8);
            if (Physics.Raycast(m_camMain.transform.position, m_camMain.transform.forward, out hit, Mathf.Infinity, layerMask))
            {
                m_vAim = hit.point;
                // The aim point is the camera ray's hit on layer 8, shifted by wind direction ×
                // power × 55. A wind power of 0.002 moves it 0.11 units downwind.
                m_vAim += (m_MouseLook.m_WindDir * (m_MouseLook.m_WindPower * 1000))*0.055f;
            }

            // The player's shot is forced once aiming time passes m_LimitPushTime, unless that
            // limit is 0 or less.
            if (m_LimitPushTime > 0 && m_PushTime > m_LimitPushTime)
            {
                setState(ARCHER_STATE.eFIRE_ARCHER);
            }
        }
        else
        {
            // The opponent fires after m_OtherFireCycle seconds, or at once when PlayMng sets the
            // skip flag.
            if (m_PushTime > m_OtherFireCycle || PlayMng.GetInstance.m_bOtherPlayerSkip)
            {
                    setState(ARCHER_STATE.eFIRE_ARCHER);
            }
        }
    }

    /// <summary>
    /// Filled in Start. fireArrow applies them to the released arrow.
    /// </summary>
    Vector3[] m_vecFire = new Vector3[3];
    Quaternion m_qnFire;
    /// 화살 날림 함수///

    void fireArrow()
    {
        if (null == m_tmReloadArrow)
        {
            Debug.LogError("m_tmReloadArrow == null");
        }

        // Plays the FIRE animation and sound, then launches the held arrow through its CArrow.
        m_Animation.animation.Play("FIRE");
        m_sndFire.Play();

        m_tmReloadArrow.GetComponentInChildren<CArrow>().fireArrow();
       
        // The arrow count is lowered before the UI shows it, so the display shows the arrows left
        // after this shot.
        UIMng.GetInstance.m_scMainGame.setArrowCount(--m_ArrowCount);

        // Each CArrow in the holder records its fire time, start position and start rotation at
        // launch.
        Rigidbody[] objList = m_tmReloadArrow.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody obj in objList)
        { 
            m_tmReloadArrow.GetComponentInChildren<CArrow>().m_FireStartTime = Time.time;
            obj.transform.GetComponent<CArrow>().m_StartPos = obj.transform.GetComponent<CArrow>().transform.position;
            obj.transform.GetComponent<CArrow>().m_StartRotation = obj.transform.GetComponent<CArrow>().transform.rotation;
        }


        //카메라 변경
        if (m_ChangeCamera)
        {
            // The camera change is controlled by a static flag, so it is shared by every cBow
            // instance.
            iTween.Stop(gameObject);

            if (m_MyPlayer)
                CameraMng.GetInstance.changeCamera("MyArrowCameraPos");
            else
                CameraMng.GetInstance.changeCamera("OtherArrowCameraPos");

            CameraMng.GetInstance.playArrowCamera();
        }

        // The fired count goes up here, after equipArrow has already used the old count in the
        // arrow's name.
        ++m_FireArrowCnt;
        PlayMng.GetInstance.m_NowArrow = m_tmReloadArrow.transform.GetChild(0);
        // The arrow is detached before its holder is destroyed, so it survives as PlayMng's
        // current arrow.
        m_tmReloadArrow.transform.DetachChildren();

        Destroy(m_tmReloadArrow.gameObject);
        // With no parent after the detach, the local rotation and position set below act in world
        // space.
        PlayMng.GetInstance.m_NowArrow.transform.forward = m_vecFire[0];
        PlayMng.GetInstance.m_NowArrow.transform.localRotation = m_qnFire;

        if (m_MyPlayer)
            PlayMng.GetInstance.m_NowArrow.transform.localPosition = m_vecFire[1];
        else
            PlayMng.GetInstance.m_NowArrow.transform.localPosition = m_vecFire[2];
    }


    public void wait()
    {
    }

    GameObject m_AITarget = null;
    GameObject m_MyTarget = null;
    /// <summary>
    /// Starts three parallel 0.5 s tweens: the camera FOV from CameraMng's start value to
    /// m_PushFOV, the aim camera's position to MyPushEndCamera, and the reticle scale. completeAim
    /// runs when the FOV tween ends.
    /// </summary>
    public void startAimUICamera()
    {
        //카메라 애니메이션
        Hashtable ho = new Hashtable();
		ho.Add("from", CameraMng.GetInstance.m_StartFOV);
	    ho.Add("to", m_PushFOV );
        ho.Add("time", .5f );
        ho.Add("onupdate", "cameraAni");
        ho.Add("onComplete", "completeAim");
        iTween.ValueTo(gameObject, ho);

        Hashtable hoPos = new Hashtable();
        hoPos.Add("from", CameraMng.GetInstance.findCamera("AimCamera").transform.position);
        hoPos.Add("to", CameraMng.GetInstance.findCamera("MyPushEndCamera").transform.position);
        hoPos.Add("time", .5f);
        hoPos.Add("onupdate", "cameraAniPos");
        iTween.ValueTo(gameObject, hoPos);

        //에임 회전

        float fscaleX = m_AimScale + LevelOfDifficulty.GetInstance.m_DFCAim;
        // The reticle shrinks from 3 to the bow's aim scale plus the difficulty's aim value. A bow
        // scale of 1.2 with difficulty 0.3 ends at 1.5.
        Hashtable ho2 = new Hashtable();
        ho2.Add("from", new Vector3(3f, 3f, 1));
        ho2.Add("to", new Vector3(fscaleX, fscaleX, 1));
        ho2.Add("time", .5f );
        ho2.Add("onupdate", "aimAni");
        iTween.ValueTo(gameObject, ho2);
    }

    /// <summary>
    /// Update callback for the FOV tween. It writes to the first Camera under m_camMain.
    /// </summary>
    void cameraAni(float fov)
    {
        
        m_camMain.GetComponentInChildren<Camera>().fieldOfView = fov;
    }

    void cameraAniPos(Vector3 pos)
    {
        CameraMng.GetInstance.findCamera("AimCamera").transform.position = pos;
    }

    /// <summary>
    /// Update callback for the scale tween. Each step also makes sure the reticle is shown.
    /// </summary>
    void aimAni(Vector3 vScale)
    {
        UIMng.GetInstance.m_scMainGame.m_Aim.active = true;
        UIMng.GetInstance.m_scMainGame.m_Aim.transform.localScale = vScale;
    }

    /// <summary>
    /// When the zoom ends, the player's breath sway starts. The last-arrow hint appears only in
    /// challenge mode with exactly one arrow left.
    /// </summary>
    void completeAim()
    {
        if(m_MyPlayer )
        {
            m_MouseLook.startBreath();

            if ((PlayMng.GetInstance.getPlayMode()== PlayMng.PLAY_MODE.eCHALLENGE_MODE)&&
                1 == m_ArrowCount)
            {
                //마지막화살 힌트
                EffectMng.GetInstance.emitEffect("eff_LastShotGuide");
            }

        }
    }

    /// <summary>
    /// Picks the opponent's score for this shot from HitTable by stage, places the aim point, then
    /// moves straight to the aim state.
    /// </summary>
    void aimAI()
    {
        int scorePos = HitTable.GetInstance.setAimPoint(PlayMng.GetInstance.m_StageNum);
        // On turn 2, a score that would leave the totals tied is moved by one. With the player at
        // 27 and the opponent at 18, a drawn 9 would tie, so it becomes 8 or 10 at random. A 10
        // always drops to 9 and a 0 rises to 1.
        if (2 == PlayMng.GetInstance.Turn)
        {
            int nMyScore = UIMng.GetInstance.m_scMainGame.getMyTotalScore();
            int nOtherScore = UIMng.GetInstance.m_scMainGame.getOtherTotalScore();
            nOtherScore += scorePos;

            if (nMyScore == nOtherScore)
            {
                int nlimitScore = 1;

                if (scorePos == 10)
                    scorePos -= nlimitScore;
                else if (scorePos == 0)
                    scorePos += nlimitScore;
                else
                {
                    int addMinus = UnityEngine.Random.Range(0, 2);
                    if (1 == addMinus)
                        scorePos += nlimitScore;
                    else
                        scorePos -= nlimitScore;
                }
            }
        }

        // setAimPos is called before the state change, so the aim point is set before fireArrow
        // runs.
        setAimPos(scorePos);
        setState(ARCHER_STATE.eAIM_ARCHER);
    }

    /// <summary>
    /// Turns a ring score into an aim point: the target centre plus a random direction scaled by
    /// the score's distance from 10.
    /// </summary>
    void setAimPos(int scorePos)
    {
        GameObject targetObj = m_AITarget;
        if (m_MyPlayer)
            targetObj = m_MyTarget;

        m_vAim = targetObj.transform.position;
        // Converts the score into rings from the centre. A score of 7 becomes 3, for an offset of
        // 3 × 0.055 = 0.165 units.
        scorePos = 10 - scorePos;

        //랜덤 스코어에 방향 더하기
        float randomX = UnityEngine.Random.Range(-1.0f , 1.0f);
        float randomY =  UnityEngine.Random.Range(-1.0f , 1.0f);
        m_vAim += new Vector3(randomX,randomY,0).normalized * scorePos*0.055f;
    
        // A score of 10 gives a zero offset and lands on the exact centre. Any other score is
        // pushed a further 0.025 outward on each axis, in the same signs as the random direction.
        if (0 != scorePos)
        {
            //정중앙은 과녁 정중앙 100%매칭됨
            if (randomX > 0.0f)
                m_vAim.x +=0.005f * 5.0f;
            else
                m_vAim.x +=-0.005f * 5.0f;

            if (randomY > 0.0f)
                m_vAim.y +=0.005f * 5.0f;
            else
                m_vAim.y +=-0.005f * 5.0f;
        }
    }

    /// 애니메이션 bool 값 쓰는 함수/// 

    #region Animation
    public void setAnimation(string aniName)
    {
        // Cross-fades over 0.5 s, and does nothing when the rig has no Animation component.
        if (m_Animation)
            m_Animation.animation.CrossFade(aniName, 0.5f);
    }


    #endregion


    //char도 가지면 아처에 통합시킬수있음
    public void setCharacter(PlayMng.ARCHER_TYPE archerType)
    {
        // Applies the archer type together with the current bow's mesh name, so setBow's choice
        // carries over.
        transform.GetComponentInChildren<CharacterSet>().setArcher(archerType, m_BowInfo.m_AttatchBowName);
    }

    /// 점수 스코어 카운팅///

    public void setScore(int setNum, int turn, int score)
    {
        // Tournament mode records set scores; challenge mode scores with the combo multiplier.
        if(PlayMng.PLAY_MODE.eTOURNAMENT_MODE == PlayMng.GetInstance.getPlayMode())
        {
            // Tournament scores are stored per set (0–4) and turn (0–2) and shown on the side that
            // matches this archer.
            m_Score[setNum][turn] = score;
            if (m_MyPlayer)
                UIMng.GetInstance.m_scMainGame.setMyScore(turn, score);
            else
                UIMng.GetInstance.m_scMainGame.setOtherScore(turn, score);
        }
        else
        {
            checkCombo(score);

            // A score of 9 or more builds the combo before the multiplier is applied. On the third
            // such shot in a row, a 10 earns 30. A miss resets the combo, so the next shot counts
            // ×1.
            int comboRate = m_ComboCount > 0 ? m_ComboCount : 1;
            int resultScore = score * comboRate;
            m_ChallageScore += resultScore;
            UIMng.GetInstance.m_scMainGame.setChallengeScore(resultScore, m_ChallageScore);
        }
    }

    /// <summary>
    /// A score of 9 or more extends the combo and may set a new best. Any lower score resets the
    /// combo to 0. The arrow gauge is updated in both cases.
    /// </summary>
    void checkCombo(int score)
    {
        if (score >= 9)
        {
            EffectMng.GetInstance.emitUIEffect("eff_COMBO");
            ++m_ComboCount;

            //최대점수랑 콤보가 같이 올라가는 현상. 수정
            if (m_ComboMaxCount <= m_ComboCount)
            {
                //최대 콤보점수
                m_ComboMaxCountScore = score;
                // The test is <=, so tying the best combo also updates the score recorded for it.
                m_ComboMaxCount = m_ComboCount;
            }
        }
        else
        {
            m_ComboCount = 0;
        }
        checkArrowGauge(score);
        // Passes the stored combo score, which clear() sets to -1, together with the current
        // count.
        UIMng.GetInstance.m_scMainGame.setCombo(m_ComboScore, m_ComboCount);
    }


    /// <summary>
    /// Adds bonus-arrow progress for a score and converts each full 1.0 of the gauge into one extra
    /// arrow.
    /// </summary>
    void checkArrowGauge(int score)
    {
        float arrowGauge = 0.0f;

        // With no arrows left, a score of 9 or more fills a whole gauge point at once, which
        // grants an arrow below.
        if (0 == m_ArrowCount
            && score >= 9)
        {
            arrowGauge = 1.0f;
            EffectMng.GetInstance.emitUIEffect("eff_Bonus", new Vector3(42.0f, 55.0f, -1));
        }
        else
        {
            switch (score)
            {
            case 10: arrowGauge = 0.5f; break;
            case 9: arrowGauge = 0.4f; break;
            case 8: arrowGauge = 0.3f; break;
            case 7: arrowGauge = 0.2f; break;
            case 6: arrowGauge = 0.1f; break;
            default: break;
            }
            // The bow's gauge bonus is applied as a multiplier. A 9 gives 0.4, and with a bonus of
            // 0.5 it adds 0.4 + 0.2 = 0.6. Scores below 6 add nothing.
            arrowGauge += m_AddArrowGauge * arrowGauge;         //화살 보너스 증가 수정
        }
        m_ArrowGauge += arrowGauge;
        UIMng.GetInstance.m_scMainGame.setArrowGauge(m_ArrowGauge);

        // Only one arrow is granted per call. The remainder above 1.0 carries over to the next
        // call.
        if (1.0f <= m_ArrowGauge)
        {
            UIMng.GetInstance.m_scMainGame.setArrowCount(++m_ArrowCount);
            m_ArrowGauge -= 1.0f;
            EffectMng.GetInstance.emitUIEffect("eff_ArrowAdd", new Vector3(45, 75, -1));
        }
    }

    /// <summary>
    /// Counts a won set, shows it on this archer's side, and ends the turn.
    /// </summary>
    public void winSet()
    {
        m_SetScore++;

        if (m_MyPlayer)
            UIMng.GetInstance.m_scMainGame.setMySetScore(m_SetScore);
        else
            UIMng.GetInstance.m_scMainGame.setOtherSetScore(m_SetScore);

        setState(ARCHER_STATE.eWAIT_ARCHER);
    }

    public void loseSet()
    {
    }

    //점수판 결과

    public void winMatch()
    {
        if (m_MyPlayer)
        {            
            m_sndVictroy.Play();
            BgmMng.GetInstance.Play("QR_WinBGM");
            EffectMng.GetInstance.emitUIEffect("eff_WIN", Vector3.zero);
        }


        // The wait state is entered before the result animation because eWAIT_ARCHER cross-fades
        // to IDLE and would otherwise replace PLEASED.
        setState(ARCHER_STATE.eWAIT_ARCHER);
        setAnimation("PLEASED");
    }

    public void loseMatch()
    {
        if (m_MyPlayer)
        {
            m_sndLose.Play();
            BgmMng.GetInstance.Play("QR_LoseBGM");
            EffectMng.GetInstance.emitUIEffect("eff_LOSE", Vector3.zero);
        }

        // Same order as winMatch, so LOSE is not replaced by IDLE.
        setState(ARCHER_STATE.eWAIT_ARCHER);
        setAnimation("LOSE");
    }



    /// <summary>
    /// Returns the live array, so a caller's changes show up in this archer's scores.
    /// </summary>
    public int[][] getScore()
    {
        return m_Score;
    }

    /// <summary>
    /// The turn total is read back from the main game UI, not from m_Score.
    /// </summary>
    public int getTurnTotalScore()
    {
        if (m_MyPlayer)
            return UIMng.GetInstance.m_scMainGame.getMyTotalScore();
        else
            return UIMng.GetInstance.m_scMainGame.getOtherTotalScore();
    }

    public int getSetScore()
    {
        return m_SetScore;
    }

    /// <summary>
    /// Resets an archer for a new match: 10 arrows in challenge mode and 15 otherwise, along with
    /// the difficulty, timers, scores and combo state, and refreshes the player's arrow UI.
    /// </summary>
    public void clear()
    {
        if (PlayMng.PLAY_MODE.eCHALLENGE_MODE == PlayMng.GetInstance.getPlayMode())
        {
            //챌린지 모드 화살 갯수
            m_ArrowCount = 10;
        }
        else
            m_ArrowCount = 15;

        LevelOfDifficulty.GetInstance.clear();

        //남은 시간
        m_LimitTimeState.RemoveAllBit();
        m_FireArrowCnt = 0;
        m_SetScore = 0;
        m_PushTime = 0;
        m_ArrowGauge = 0;
        setAnimation("IDLE");

        // Every cell of the 5 × 3 tournament score grid is zeroed.
        for (int j = 0; j < 5; ++j)
        {
            for (int k = 0; k < 3; ++k)
            {
                m_Score[j][k] = 0;
            }
        }

        m_ChallageScore = 0;            //챌린지 토탈 스코어
        m_ComboScore = -1;              //마지막 원본 스코어
        m_ComboCount = 0;               //콤보 카운트중
        m_ComboMaxCountScore = -1;      //최대콤보 당시 해당 점수
        m_ComboMaxCount = 0;            //최대콤보
        
        UIMng.GetInstance.m_scMainGame.clearSetScore();
        if (m_MyPlayer)
        {
            UIMng.GetInstance.m_scMainGame.setArrowCount(m_ArrowCount);
            UIMng.GetInstance.m_scMainGame.setArrowGauge(m_ArrowGauge);
        }

		//클리어 했는데 코루틴이 돌고 있음 여기서 강제로 멈춰야 함 
		this.StopAllCoroutines();
		
		CancelInvoke(); //invoke로 실행된거 중지 
		
        // Pending coroutines, Invoke timers and tweens from the finished round are stopped, so a
        // delayed setState cannot run after the reset.
        iTween.Stop(gameObject);
    }

    // 게임 최종 승리
    public void finalWin()
    {
        // Plays the final victory sequence: clear sound and music, the victory pose, fireworks and
        // the end-scene camera.
        m_sndClear.Play();
        BgmMng.GetInstance.Play("QR_VictoryBGM");

        //출력씬 전용 함수 수정
        transform.GetComponentInChildren<CharacterSet>().setVictory();
        setAnimation("VICTORY");

        //폭죽
        EffectMng.GetInstance.emitEffect("FIRE WORKS");

        CameraMng.GetInstance.PlayCameraAni("CameraSceneEnd");
    }

    /// <summary>
    /// Adds to the balance, then saves and displays it through setQBig.
    /// </summary>
    public void addQBig(int qBig)
    {
        m_QBig += qBig;
        setQBig(m_QBig);
    }

    /// <summary>
    /// Stores the currency value, shows it in the shop and purchase screens, and rewrites the save
    /// file.
    /// </summary>
    void setQBig(int qBig)
    {
        m_QBig = qBig;
        // N0 formatting adds digit grouping without decimals, so 12345 is shown as "12,345" where
        // commas group digits.
        UIMng.GetInstance.m_scShop.m_QBig.Text = string.Format("{0:N0}", m_QBig);
        UIMng.GetInstance.m_scPurchase.m_QBig.Text = string.Format("{0:N0}", m_QBig);

        cBinaryFileSystem cFystem = new cBinaryFileSystem();
        if (cFystem.create(m_DBFileName, false) == true)    //종료시 꺼질수있도록
        {
            // The write order of the value followed by 8 clear flags must match the read order in
            // Start.
            cFystem.write(m_QBig);
            for (int i = 0; i < 8; i++)
                cFystem.write(PlayMng.GetInstance.m_ClearChar[i]);
        }
        cFystem.close();
    }






    /// <summary>
    /// Point the current shot aims at. aim() updates it every frame for the player, and setAimPos
    /// sets it for the opponent.
    /// </summary>
    [HideInInspector]
    public Vector3 m_vAim;
}
