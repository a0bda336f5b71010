/*
 * Drives the end-of-challenge result board. setChallengeResult fills in the arrow count, combo
 * count and total score, turns a capped share of the score into points credited to the player's
 * bow, and schedules the new-record stamp when the score beats the stored best. showResult hides
 * the stamp, starts every label's named tween, copies the best score from the best-record board
 * and plays the victory music. When a record is scheduled, ivnokeNewRecord later overwrites that
 * copied best score with the new total. The share buttons post the score held by m_MyBow, and the
 * shop button opens the shop.
 */
using UnityEngine;

public class uiChallengeResult : MonoBehaviour
{
	//---------------------------------------
	// Variable 
	//---------------------------------------
	public float m_GetCynoNixRatio = 0.1f;
	/// <summary>
	/// Upper cap on the payout: a score of 1,000 gives 100, which is cut to 50.
	/// </summary>
	public int m_GetCynoNixMax = 50;

	//---------------------------------------
	// Result Board Control
	//---------------------------------------	
	public UIButton m_Arrow;
	public UIButton m_MaxCombo;
	public UIButton m_Score;
	public UIButton m_BestScore;
	public UIButton m_GetCynoNix;

	public SpriteText m_ArrowCount;
	public SpriteText m_MaxComboValue;
	public SpriteText m_TotalScore;
	public SpriteText m_BestScoreVal;
	public SpriteText m_GetCynoNixVal;

	public GameObject m_EffNewRecord;

	//---------------------------------------
	// Share Button Control
	//---------------------------------------	
	public UIButton m_FaceBook;
	public UIButton m_Kakao;
	public UIButton m_Shop;

	//---------------------------------------
	// Start_End 
	//---------------------------------------
	// Use this for initialization
	void Start()
	{
		// The stamp stays hidden until ivnokeNewRecord runs.
		m_EffNewRecord.SetActiveRecursively(false);
		// Share Button Control
		m_Shop.AddInputDelegate(this.eventShop);
		m_FaceBook.AddInputDelegate(this.eventFaceBook);
		m_Kakao.AddInputDelegate(this.eventKakao);

		return;
	}

	//---------------------------------------
	// Method
	//---------------------------------------	
	public void showResult()
	{
		// Hiding the stamp again here clears one left visible by an earlier result.
		m_EffNewRecord.SetActiveRecursively(false);

		// Each board element and each value label has its own named tween event on its game
		// object, and all ten are started together.
		iTweenEvent.GetEvent(m_Arrow.gameObject, "showResultArrow").Play();
		iTweenEvent.GetEvent(m_MaxCombo.gameObject, "showResultCombo").Play();
		iTweenEvent.GetEvent(m_Score.gameObject, "showResultScore").Play();
		iTweenEvent.GetEvent(m_BestScore.gameObject, "showResultBestScore").Play();
		iTweenEvent.GetEvent(m_GetCynoNix.gameObject, "showResultCynoNix").Play();

		iTweenEvent.GetEvent(m_ArrowCount.gameObject, "showResultArrowVal").Play();
		iTweenEvent.GetEvent(m_MaxComboValue.gameObject, "showResultComboVal").Play();
		iTweenEvent.GetEvent(m_TotalScore.gameObject, "showResultScoreVal").Play();
		iTweenEvent.GetEvent(m_BestScoreVal.gameObject, "showResultBestScoreVal").Play();
		iTweenEvent.GetEvent(m_GetCynoNixVal.gameObject, "showResultCynoNixVal").Play();

		// Shows the stored best until ivnokeNewRecord, if it was scheduled, replaces it.
		m_BestScoreVal.Text = UIMng.GetInstance.m_scBestRecord.m_uiScore.Text;
		BgmMng.GetInstance.Play("QR_VictoryBGM");
		return;
	}

	//---------------------------------------
	// Method
	//---------------------------------------	
	public void setChallengeResult(int arrowCnt, int maxComboScore, int maxComboCnt, int totalScore)
	{
		m_ArrowCount.Text = arrowCnt.ToString();
		m_MaxComboValue.Text = (maxComboCnt).ToString();
		// N0 adds group separators for the current culture and no decimals, so 12345 becomes
		// something like 12,345.
		m_TotalScore.Text = string.Format("{0:N0}", totalScore);

		int get_cynoNix = (int)(totalScore * m_GetCynoNixRatio);
		if (get_cynoNix > m_GetCynoNixMax)
		{
			get_cynoNix = m_GetCynoNixMax;
		}

		// The payout is credited before it is shown, and each call to this method credits it
		// again.
		PlayMng.GetInstance.m_MyBow.addQBig( get_cynoNix );

		m_GetCynoNixVal.Text = string.Format("{0:N0}", get_cynoNix);

		
		// The comparison uses the best-record board's stored score, which this class does not
		// update; only the label text changes. A score equal to the best is not a record.
		if (totalScore > UIMng.GetInstance.m_scBestRecord.m_BestScore.m_Score)
		{
			// Invok New Record
			Invoke("ivnokeNewRecord", 1.5f);
		}

		return;
	}

	/// <summary>
	/// Called by name through Invoke, 1.5 s after setChallengeResult, so renaming it means changing
	/// that string too.
	/// </summary>
	void ivnokeNewRecord()
	{
		m_EffNewRecord.SetActiveRecursively(true);
		EffectMng.GetInstance.emitUIEffect("eff_NewRecordStamp");

		m_BestScoreVal.Text = m_TotalScore.Text;
	}

	private void eventShop(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("click shop");
			UIMng.GetInstance.showShop();
		}
		return;
	}

	private void eventFaceBook(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("FaceBook");

			// Both share handlers read the score from m_MyBow.m_ChallageScore, not from the labels
			// on this board.
			string tmp = " I have scored " + PlayMng.GetInstance.m_MyBow.m_ChallageScore.ToString() + "! I think no one can beat me now! If you think you can? then prove it!!!";
			Facebook.GetInstance.PostMessage(tmp);

			// After posting, a forced generation-0 collection and an unload of unreferenced assets
			// run.
			System.GC.Collect(0, System.GCCollectionMode.Forced);
			Resources.UnloadUnusedAssets();
		}

		return;
	}

	private void eventKakao(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("eventKakao - TAP");

			// Korean-language message with the score embedded; it is passed as the third bridge
			// argument, after the title and site strings.
			string tmp = "쏘는 맛 있는 양궁, 퀸즈 애로우에서 " + PlayMng.GetInstance.m_MyBow.m_ChallageScore.ToString() + "점을 기록 했습니다!";
			AndroidManager.AndroidCall("kakao_sendAppData", new object[] { 
				"Queen's Arrow" , 
				"www.archerygame.example", 
				tmp ,
				UIMng.GetInstance.m_scMessageBox.m_KaKaoLink,
				UIMng.GetInstance.m_scMessageBox.m_KaKaoLink});

			System.GC.Collect(0, System.GCCollectionMode.Forced);
			Resources.UnloadUnusedAssets();
		}

		return;
	}
}
