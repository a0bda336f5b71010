/*
 * Fills the end-of-match board. Each of the five BowScore rows stands for one set and shows three
 * arrow scores for both sides, taken from the two bows' per-set score arrays. The set-score labels
 * show each bow's set score, and the archer and country sprites are indexed by the archer values.
 */
using UnityEngine;

[System.Serializable]
public class BowScore
{
	public SpriteText[] m_PlayerScore = new SpriteText[3];
	public SpriteText[] m_CpuScore = new SpriteText[3];
	
	public void setOneSetScore(int[] myScore, int[] otherScore)
	{
		for(int i=0;i<3;i++)
		{
			m_PlayerScore[i].Text = myScore[i].ToString();
			m_CpuScore[i].Text = otherScore[i].ToString();
		}
	}
	
	public int setMyOneTotalScore()
	{
		int total = 0;
		for(int i=0;i<3;i++)
		{
			// Reads the score back from the label text, so every label must hold an integer; clear
			// writes "0" so this parse succeeds.
			total += int.Parse(m_PlayerScore[i].Text.ToString());
		}
		
		return total;
	}
	
	public int setOtherOneTotalScore()
	{
		int total = 0;
		for(int i=0;i<3;i++)
		{
			total += int.Parse(m_CpuScore[i].Text.ToString());
		}
		
		return total;
	}
	
	public void clear()
	{
		for(int i=0;i<3;i++)
		{
			m_PlayerScore[i].Text = "0";
			m_CpuScore[i].Text = "0";
		}
	}
}

public class uiScoreBorad : MonoBehaviour {
	public SimpleSprite m_PlayerCountry;
	public SimpleSprite m_OtherCountry;
	
	public SpriteText m_PlayerSetScore;
	public SpriteText m_PlayerTotalScore;
	public SpriteText m_CpuSetScore;
	public SpriteText m_CpuTotalScore;
	public Transform m_Player;
	public Transform m_Challenge;
	public BowScore[] m_BowScore = new BowScore[5];
	
	void Start () {
	}
	
	public void clear()
	{
		for(int i=0;i<5;i++)
		{
			m_BowScore[i].clear();
		}
	}
	
	public void setScoreBorad()
	{
		setCountry();
		// Indexed as [set][arrow]: at least five sets of at least three arrows are read.
		int[][] myScore = PlayMng.GetInstance.m_MyBow.getScore();
		int[][] otherScore = PlayMng.GetInstance.m_OtherBow.getScore();
	
		for(int i=0;i<5;i++)
		{
			setOneSetScore(i, myScore[i], otherScore[i]);
		}
		
		setTotalScore();
	}
	
	void setOneSetScore(int nSet, int[] myScore, int[] otherScore)
	{
		m_BowScore[nSet].setOneSetScore(myScore,otherScore);
	}
	
	void setCountry()
	{
		// The archer value is the sprite index for both portraits and flags, so those sheets share
		// one order.
		m_Player.gameObject.GetComponent<SpriteIndexing>().m_Index = (int)PlayMng.GetInstance.getMyArcher();
		m_Challenge.gameObject.GetComponent<SpriteIndexing>().m_Index = (int)PlayMng.GetInstance.getOtherArcher();
		
		m_PlayerCountry.gameObject.GetComponent<SpriteIndexing>().m_Index = (int)PlayMng.GetInstance.getMyArcher();
		m_OtherCountry.gameObject.GetComponent<SpriteIndexing>().m_Index = (int)PlayMng.GetInstance.getOtherArcher();
	}
	
	void setTotalScore()
	{
		int playerTotal = 0;
		int otherTotal = 0;
		for(int i=0;i<5;i++)
		{
			// Sums come from the label text written by setOneSetScore, which is why setScoreBorad
			// fills the sets first.
			playerTotal += m_BowScore[i].setMyOneTotalScore();
			otherTotal += m_BowScore[i].setOtherOneTotalScore();
		}

		m_PlayerSetScore.Text = PlayMng.GetInstance.m_MyBow.getSetScore().ToString();
		m_CpuSetScore.Text = PlayMng.GetInstance.m_OtherBow.getSetScore().ToString();
	}
}
