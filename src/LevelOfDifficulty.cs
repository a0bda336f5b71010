/*
 * Keeps accumulated difficulty offsets in a persistent singleton. setDifficulty raises each offset
 * by its per-step amount and clear resets them all to zero. MouseLook reads the wind-power,
 * wind-angle and breath offsets when it sets up wind and sway.
 */
using UnityEngine;

public class LevelOfDifficulty : MonoBehaviour {
	
	public static LevelOfDifficulty m_Instance = null;
	
	public static LevelOfDifficulty GetInstance
	{
		get{
			if(null == m_Instance)
			{
				m_Instance = (LevelOfDifficulty)FindObjectOfType(typeof(LevelOfDifficulty));
			}
			if(null == m_Instance)
			{
				GameObject obj = new GameObject("LevelOfDifficulty");
				m_Instance = (LevelOfDifficulty)obj.AddComponent(typeof(LevelOfDifficulty));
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

	public int m_StartArrowCount = 11;
	public int m_CycleArrowCount = 3;

	public float m_DFCAim = 0.0f;
	public float m_DFCWindPower = 0.0f;
	public float m_DFCWindAngle = 0.0f;
	public float m_DFCBreathPower = 0.0f;
	
	public float m_Aim = 0.1f;
	public float m_WindPower = 1.0f;
	public float m_WindAngle = 0.1f;
	public float m_BreathPower = 0.01f;

	void Start () {
		// Each new instance starts from zero difficulty, whatever the Inspector values of the
		// offsets are.
		clear();
	}
	
	public void setDifficulty()
	{
		m_DFCAim += m_Aim;
		// Only wind power is capped: 9.5 plus a step of 1.0 gives 10, not 10.5. The other offsets
		// grow with every call.
		m_DFCWindPower = Mathf.Min(10.0f,m_DFCWindPower + m_WindPower);
		m_DFCWindAngle += m_WindAngle;
		m_DFCBreathPower += m_BreathPower;
		
		Debug.Log("LevelOfDifficulty UP");
	}
	
	public void clear()
	{
		m_DFCAim = m_DFCWindPower = m_DFCWindAngle = m_DFCBreathPower = 0.0f;
	}
}
