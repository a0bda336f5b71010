/*
 * QA_RECORD holds one challenge result and is read and written whole. uiBestRecord loads the
 * stored best from BestRecord.qr in the persistent data path at Start. compareBestRecord replaces
 * that best and rewrites the file when a higher score arrives. setBestRecord puts the best on the
 * ranking panel's texts and character sprite.
 */
using UnityEngine;

[System.Serializable]
public class QA_RECORD
{ 
    public int  m_ArrowCount;
    public int  m_MaxCombo;
    public int  m_Country;
    public int  m_Score;
}

public class uiBestRecord : MonoBehaviour 
{
    string m_szRankingFileName;

    public QA_RECORD m_BestScore = null;

    public SpriteText m_uiArrowCount = null;
    public SpriteText m_uiMaxCombo = null;
    public Transform m_Character = null;
    public SpriteText m_uiScore = null;
    Transform m_NewRecord = null;

	void Start () 
    {
        m_BestScore = new QA_RECORD();
        m_NewRecord = Util.findRecursive(transform, "eff_NewRecord");
        m_NewRecord.gameObject.SetActiveRecursively(false);

        m_szRankingFileName = Application.persistentDataPath + "/BestRecord.qr";

        cBinaryFileSystem binaryFileSystem = new cBinaryFileSystem();
        // When create succeeds, the stored record replaces the defaults; otherwise every field
        // stays 0. close runs either way.
        if (binaryFileSystem.create(m_szRankingFileName, true))
        {
            binaryFileSystem.read<QA_RECORD>(ref m_BestScore);
            m_uiScore.Text = string.Format("{0:N0}", m_BestScore.m_Score);
        }

        binaryFileSystem.close();
	}

    public void compareBestRecord(QA_RECORD myRecord)
    {
        // Only a strictly higher score replaces the best, so a new 1200 against a stored 1200 is
        // not saved. The record passed in is kept as the new best and written out.
        if (m_BestScore.m_Score < myRecord.m_Score)
        {
            m_BestScore = myRecord;

            cBinaryFileSystem binaryFileSystem = new cBinaryFileSystem();
            if (binaryFileSystem.create(m_szRankingFileName, false))
            {
                binaryFileSystem.write(m_BestScore);
            }

            binaryFileSystem.close();
        }
    }

    public void setBestRecord()
    {
        // The new-record effect is hidden and stopped each time the panel is shown.
        m_NewRecord.gameObject.SetActiveRecursively(false);
        EffectMng.GetInstance.stopEffect("eff_NewRecord");

        m_uiArrowCount.Text = m_BestScore.m_ArrowCount.ToString();
        m_uiMaxCombo.Text = m_BestScore.m_MaxCombo.ToString();

        // The country holds an ARCHER_TYPE value and picks the character sprite by index.
        m_Character.gameObject.GetComponent<SpriteIndexing>().m_Index = m_BestScore.m_Country;
        m_uiScore.Text = string.Format("{0:N0}", m_BestScore.m_Score);
    }
}
