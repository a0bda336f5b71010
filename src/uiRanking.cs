/*
 * Keeps a top-ten score table in a binary file under the persistent data path. Start loads it and
 * shows one row object per record; setNewRanking inserts a record, re-sorts, keeps ten and
 * rewrites the whole file; viewRanking fills the rows' labels. Records are bound to the Rank1 to
 * Rank10 children by position after each sort.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class RANKING
{
	public int m_Ranking = 0;
	public int m_Country = 0;
	public int m_ClearStage = 0;
	public int m_Score = 0;
	
	public SimpleSprite m_uiCountry;
	public SpriteText m_uiClearStage;
	public SpriteText m_uiScore;
	
	public void Initial(Transform tm)
	{
		// Binds the record to the flag sprite and labels under the given row, which viewRank then
		// writes into.
		m_uiCountry = Util.findRecursive(tm, "ssCountry").GetComponent<SimpleSprite>();
		m_uiClearStage = Util.findRecursive(tm, "textStage").GetComponent<SpriteText>();
		m_uiScore = Util.findRecursive(tm, "textScore").GetComponent<SpriteText>();
	}
	
	public void viewRank()
	{
		// m_Country indexes the nation flag name list, so it must be a valid index into it.
		m_uiCountry.gameObject.GetComponent<MeshRenderer>().material.mainTexture = (Texture)Resources.Load("UI/" + UIMng.ms_strNationFlag[m_Country]);
		
		m_uiClearStage.Text = m_ClearStage.ToString();
		m_uiScore.Text = m_Score.ToString();
	}
}

class cRankingComparer : IComparer<RANKING>
{
	public int Compare(RANKING x, RANKING y)
	{
		// Orders by score, highest first; equal scores compare as 0, and List.Sort is not stable,
		// so ties may come out in any order.
		if(x.m_Score == y.m_Score)
			return 0;
		else if(x.m_Score > y.m_Score)
			return -1;
		
		return 1;
	}
}

public class uiRanking : MonoBehaviour {
	string m_szRankingFileName;
	
	public List<RANKING> m_Ranking  = new List<RANKING>();
	Transform[] m_tmRank = new Transform[10];
	
	// Use this for initialization
	void Start () {
		for(int i=0;i<10;i++)
		{
			m_tmRank[i] = Util.findRecursive(this.transform, "Rank" + (i + 1));
			m_tmRank[i].gameObject.SetActiveRecursively(false);
		}
		
			// Set here and reused by setNewRanking, which therefore needs Start to have run.
			m_szRankingFileName = Application.persistentDataPath + "/Ranking.qr";
	
			cBinaryFileSystem reader = new cBinaryFileSystem();
			if(reader.create(m_szRankingFileName, true))
			{
				int RankingCount = 0;
				reader.read(ref RankingCount);
				for(int i=0;i<RankingCount;i++)
				{
					RANKING rank = new RANKING();
					reader.read(ref rank);
					m_Ranking.Add(rank);		
					m_tmRank[i].gameObject.SetActiveRecursively(true);
				}			
				sortRanking();
			}
			else
			{
			}
			reader.close();
	}
	
	void sortRanking()
	{
		m_Ranking.Sort(new cRankingComparer());
		
		for(int i=0;i<m_Ranking.Count; i++)
		{
			if(i >= 10)
				break;
			
			m_Ranking[i].Initial(Util.findRecursive(this.transform, "Rank" + (i + 1)));
		}
	}
	
	public void setNewRanking(RANKING myRecord)
	{
		m_Ranking.Add(myRecord);
		
		sortRanking();

		// Adding to ten records makes eleven; the lowest score, which is last after sorting, is
		// dropped.
		if(m_Ranking.Count == 11)
			m_Ranking.RemoveAt(10);
		
		for(int i=0;i<m_Ranking.Count;i++)
		{
			m_tmRank[i].gameObject.SetActiveRecursively(true);
		}
		
		cBinaryFileSystem writer = new cBinaryFileSystem();
		if(writer.create(m_szRankingFileName, false))
		{
			// The file layout is a record count followed by that many records, as Start reads it.
			writer.write(m_Ranking.Count);
			for(int i=0;i<m_Ranking.Count;i++)
			{
				writer.write(m_Ranking[i]);
			}
		}
		writer.close();
	}
	
	public void viewRanking()
	{
		sortRanking();
		
		for(int i=0;i<m_Ranking.Count;i++)
		{
						m_Ranking[i].viewRank();
		}
	}
}
