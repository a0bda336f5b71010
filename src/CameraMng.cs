/*
 * Moves the single main camera between named anchor objects tagged CAMERA_POS and plays its
 * animations. Awake caches the main camera, the anchors, the starting field of view and the UI
 * camera's orthographic size, so those tagged objects must exist when it runs. changeCamera
 * parents the camera to an anchor with a zeroed local transform; Update then orbits the player at
 * the score anchor, or keeps the child camera looking at the current arrow at an arrow anchor.
 */
using UnityEngine;

public class CameraMng : MonoBehaviour {


    public static CameraMng m_Instance;

    public float    m_OrthoSize;
    [HideInInspector]
    public GameObject m_MainCamera;
    private GameObject[] m_arCamera;
    public float m_StartFOV;
    public string m_PlayAni;

    
    private string m_NowCameraAni;

    public bool m_LookAt;


    #region FUNCTION
    public static CameraMng GetInstance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = (CameraMng)FindObjectOfType(typeof(CameraMng));
            }
            if (null == m_Instance)
            {
                GameObject Newobj = new GameObject("CameraMng");
                m_Instance = (CameraMng)Newobj.AddComponent(typeof(CameraMng));
				Debug.Log("Fail to get Manager Instance");             
            }
            return m_Instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this);

        m_MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        m_arCamera = GameObject.FindGameObjectsWithTag("CAMERA_POS");
        m_StartFOV = m_MainCamera.GetComponentInChildren<Camera>().fieldOfView;

        Camera uiCamera = GameObject.FindGameObjectWithTag("UI_CAMERA").GetComponentInChildren<Camera>();
        m_OrthoSize = uiCamera.orthographicSize;
    }

    public void OnApplicationQuit()
    {
        m_Instance = null;
    }

	void Start () 
	{
        
	}
    /// <summary>
    /// Linear search by exact name over the anchors cached in Awake; anchors created later are not
    /// found, and a missing name logs an error and returns null.
    /// </summary>
    public GameObject findCamera(string szName)
    {
        foreach (GameObject obj in m_arCamera)
        {
            if (obj.name == szName)
            {
                return obj;
            }
        }
        Debug.LogError("not exist camera");
        return null;
    }

    public void changeCamera(string szName)
    {
		//카메라 정지
		m_MainCamera.animation.Stop();
		
		//렌더링 설정
		m_MainCamera.GetComponentInChildren<Camera>().enabled = true;
		m_MainCamera.GetComponentInChildren<Camera>().fieldOfView = m_StartFOV;
		
		//발사 직전 카메라 초기화
		findCamera("AimCamera").transform.position = findCamera("MyPushStartCamera").transform.position;
		
		//카메라 조정
		m_MainCamera.transform.parent = findCamera(szName).transform;
		m_MainCamera.transform.localPosition = Vector3.zero;
		m_MainCamera.transform.localRotation = Quaternion.identity;
		// The Camera component under the main camera object has its local rotation reset, undoing
		// any LookAt that Update applied to it.
		Camera uiCamera = m_MainCamera.GetComponentInChildren<Camera>();
		uiCamera.transform.localRotation = Quaternion.identity;
		
    }
    

    public void playArrowCamera()
    {
        if (m_PlayAni.Length > 0)
        {
            m_MainCamera.GetComponent<Animation>().Play(m_PlayAni);
        }
        else
        {
            // Integer Random.Range excludes the upper bound, so this picks 1 to 4, giving names
            // such as "CameraMove3".
            int iRand = Random.Range(1, 5);
            m_NowCameraAni = string.Format("CameraMove{0}", iRand);

            m_MainCamera.GetComponent<Animation>().Play(m_NowCameraAni);
        }
    }

    public void StopArrowCamera()
    {
        m_MainCamera.GetComponent<Animation>().Stop();
    }

    public void PlayCameraAni( string szAniName )
    {
        changeCamera("StageInfoCameraPos");
        m_MainCamera.GetComponent<Animation>().Play(szAniName);
  
    }
    public void PlayOtherPlayerCamera(string szAniName)
    {
        m_MainCamera.GetComponent<Animation>().Play(szAniName);
    }

	// Update is called once per frame
	void Update () 
	{
        
        // Update reads the parent's name, so the main camera needs a parent, which changeCamera
        // sets. At the score anchor it orbits the player at 30 degrees per second, for example 0.5
        // degrees per frame at 60 frames per second.
        if( m_MainCamera.transform.parent.name == "ScoreCameraPos" )
        {
            m_MainCamera.transform.LookAt(PlayMng.GetInstance.m_MyPlayer.transform.position);
            float angle = 30 * Time.deltaTime;
            m_MainCamera.transform.RotateAround(PlayMng.GetInstance.m_MyPlayer.transform.position, Vector3.up, angle);
        }
       else if(m_LookAt && m_MainCamera.transform.parent.name.Contains("ArrowCameraPos"))
        {
            m_MainCamera.GetComponentInChildren<Camera>().transform.LookAt(PlayMng.GetInstance.m_NowArrow.transform.position);

        }
	}

    
    #endregion
}
