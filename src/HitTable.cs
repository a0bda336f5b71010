/*
 * Picks an AI target index for a stage by weighted random choice. Each of the eight stage rows
 * holds eleven weights.
 */
using UnityEngine;

[System.Serializable]
public class HitPercent
{
	public float[] m_Percent = new float[11];
}

public class HitTable : MonoBehaviour {
	
	public HitPercent[] m_HitTable = new HitPercent[8];
	
	public static HitTable m_Instance = null;
	
	public static HitTable GetInstance
	{
		get{
			if(null == m_Instance)
			{
				m_Instance = (HitTable)FindObjectOfType(typeof(HitTable));
			}
			if(null == m_Instance)
			{
				GameObject obj = new GameObject("HitTable");
				m_Instance = (HitTable)obj.AddComponent(typeof(HitTable));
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
		
	public int setAimPoint(int stageNum)
	{
		// stageNum is 1-based: stage 1 reads m_HitTable[0], and a value outside 1..8 throws an
		// index exception.
		int stageIndex = stageNum - 1;
		float rand = Random.Range(0.0f, 1.0f);
		int i = 0;
		float tmp = 0.0f;
		// Weights are summed until the total reaches the random value; with weights 0.2, 0.3, …
		// and rand 0.45 the sums are 0.2 and then 0.5, so 1 is returned. If all eleven sum below
		// rand, the loop ends and 11 is returned.
		for(i=0;i<11;i++)
		{
			tmp += m_HitTable[stageIndex].m_Percent[i];
			if(tmp >= rand)
			{
				break;
			}
		}
		Debug.Log("AI Hit Percent" + rand + "    AI Hit Target " + i);

		return i;
	}

}
