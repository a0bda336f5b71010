/*
 * Runs the in-game HUD. For tournament play it shows per-turn, total and set scores for the player
 * and the CPU; for challenge play it shows score, arrows, combo, arrow gauge and stage. Scores are
 * kept only as label text, so the totals and getters parse the labels back into integers. Start
 * builds the reusable tween tables, so the setters that use them must not run before it. The arrow
 * gauge chains up to two value tweens, each calling tweenArrowGauge on every step, which rolls a
 * full bar back to zero.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class uiMainGame : MonoBehaviour
{
	//---------------------------------------
	// Variable 
	//---------------------------------------

	// Country
	public SimpleSprite m_PlayerCountry;
	public SimpleSprite m_OtherCountry;
	
	// Stage Score variable
	public SpriteText m_PlayerSetScore;
	public SpriteText m_PlayerTotalScore;
	/// <summary>
	/// One label per turn; clearScore resets indices 0 to 2.
	/// </summary>
	public SpriteText[] m_PlayerScore;
	
	public SpriteText m_CpuSetScore;
	public SpriteText m_CpuTotalScore;
	public SpriteText[] m_CpuScore;

	// Game variable
	public GameObject m_Aim;
	public GameObject m_WindDir;
	
	public SpriteText m_RemainTime;
	public SpriteText m_ArrowCount;
	public SpriteText m_ChallengeScore;
	public SpriteText m_ChallengeTotalScore;
	public SpriteText m_ComboCount;

	public UIProgressBar m_ArrowBar;

	public UIButton m_Pause;
	
	public SpriteText m_StageNum;

	//---------------------------------------
	// Value
	//---------------------------------------
	StringBuilder m_sbTemp = new StringBuilder();
	Hashtable m_CStweenParam;
	Hashtable m_CCtweenParam;
	/// <summary>
	/// Opaque grey is applied before each fade so the score label starts fully visible.
	/// </summary>
	Color m_ChallengeColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);

	Hashtable m_AGtweenParam1;
	Hashtable m_AGtweenParam2;
	Hashtable m_AGtweenParam3;
	//---------------------------------------
	// Start_End 
	//---------------------------------------
	// Use this for initialization
	void Start()
	{
		// The aim starts hidden.
		m_Aim.gameObject.active = false;

		m_Pause.AddInputDelegate(this.eventPause);

		m_CStweenParam = new Hashtable();
		m_CStweenParam.Add("easetype", iTween.EaseType.easeInSine);
		m_CStweenParam.Add("time", 2.0f);
		m_CStweenParam.Add("alpha", 0);

		m_CCtweenParam = new Hashtable();
		m_CCtweenParam.Add("easetype", iTween.EaseType.easeInQuart);
		m_CCtweenParam.Add("time", 0.5f);
		m_CCtweenParam.Add("scale", Vector3.one);

		m_AGtweenParam1 = new Hashtable();
		m_AGtweenParam2 = new Hashtable();
		m_AGtweenParam3 = new Hashtable();
	}

	private void eventPause(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("eventPause - TAP");
			// eRETURN makes the message box go back to the main menu on Yes.
			UIMng.GetInstance.showModalBox("Return Main Menu?", (int)MESSAGE_BOX_ID.eRETURN, null);
		}

		return;
	}
	//---------------------------------------
	// Method
	//---------------------------------------	
	// Stage Set

	public void setCountry()
	{
		// The archer type's numeric value selects the flag sprite index.
		m_PlayerCountry.gameObject.GetComponent<SpriteIndexing>().m_Index = (int)PlayMng.GetInstance.getMyArcher();
		m_OtherCountry.gameObject.GetComponent<SpriteIndexing>().m_Index = (int)PlayMng.GetInstance.getOtherArcher();
	}

	public void setMyScore(int turn, int score)
	{
		m_PlayerScore[turn].Text = score.ToString();

		int total = 0;
		// Sums turns 0 through turn from the labels; for example, turn 1 with labels "9" and "10"
		// shows 19. Every earlier label must hold a number.
		for (int i = 0; i < turn + 1; ++i)
		{
			total += int.Parse(m_PlayerScore[i].Text.ToString());
		}
		m_PlayerTotalScore.Text = total.ToString();

		return;
	}

	public void setOtherScore(int turn, int score)
	{
		m_CpuScore[turn].Text = score.ToString();

		// Same summing as setMyScore, over the CPU labels.
		int total = 0;
		for (int i = 0; i < turn + 1; ++i)
		{
			total += int.Parse(m_CpuScore[i].Text.ToString());
		}
		m_CpuTotalScore.Text = total.ToString();

		return;
	}

	public void clearScore()
	{
		for (int index = 0; index < 3; ++index)
		{
			m_PlayerScore[index].Text = string.Empty;
			m_CpuScore[index].Text = string.Empty;
		}

		// Totals and combo show 0, while the per-turn and challenge labels are emptied.
		m_ComboCount.Text = m_CpuTotalScore.Text = m_PlayerTotalScore.Text = "0";

		m_ChallengeTotalScore.Text = m_ChallengeScore.Text = string.Empty;

		return;
	}

	public void clearSetScore()
	{
		clearScore();
		// Set scores survive clearScore and are reset only here.
		m_CpuSetScore.Text = m_PlayerSetScore.Text  = "0";

		return;
	}

	public void setMySetScore(int setScore)
	{
		m_PlayerSetScore.Text = setScore.ToString();
		return;
	}

	public void setOtherSetScore(int setScore)
	{
		m_CpuSetScore.Text = setScore.ToString();
		return;
	}

	public int getMyTotalScore()
	{
		// The board label is the only store of the total, so it is parsed back from text.
		return int.Parse(m_PlayerTotalScore.Text.ToString());
	}
	public int getOtherTotalScore()
	{
		return int.Parse(m_CpuTotalScore.Text.ToString());
	}

	public int getMySetScore()
	{
		return int.Parse(m_PlayerSetScore.Text.ToString());
	}
	public int getOtherSetScore()
	{
		return int.Parse(m_CpuSetScore.Text.ToString());
	}

	// Game Score

	public void setChallengeScore(int score, int totalScore)
	{
		m_sbTemp.Length = 0;
		// A score of 7 shows "+ 7".
		m_ChallengeScore.Text = m_sbTemp.AppendFormat("+ {0}", score.ToString()).ToString();

		m_ChallengeTotalScore.Text = string.Format("{0:N0}", totalScore);
		// Colour and alpha are reset to full before fading to alpha 0 over 2 s with easeInSine.
		m_ChallengeScore.GetComponent<MeshRenderer>().material.color = m_ChallengeColor;
		iTween.FadeTo(m_ChallengeScore.gameObject, m_CStweenParam);

		return;
	}

	public void setArrowCount(int arrowCount)
	{
		m_sbTemp.Length = 0;
		m_ArrowCount.Text = m_sbTemp.AppendFormat("x {0}", arrowCount.ToString()).ToString();
		return;
	}

	public void setCombo(int comboScore, int comboCount)
	{
		if (comboCount > 0)
		{
			m_sbTemp.Length = 0;
			m_ComboCount.Text = m_sbTemp.AppendFormat("x {0}", comboCount.ToString()).ToString();
			// Pops the label to double size; the tween then scales it back to one over 0.5 s.
			m_ComboCount.transform.localScale = Vector3.one * 2.0f;
			iTween.ScaleTo(m_ComboCount.gameObject, m_CCtweenParam);
		}
		else
		{
			// A zero or negative count shows the plain number with no animation.
			m_ComboCount.Text = comboCount.ToString();

		}

		return;
	}

	public void setArrowGauge(float val)
	{
		float ANIMATION_TIME			= 0.5f;
		// The part of val beyond one full bar.
		float lap_gauge					= val - 1.0f;

		// Overflow case: with the bar at 0.6 and val 1.3, it tweens 0.6 to 1.0, tweenArrowGauge
		// rolls the bar to 0, and the completion tween then fills 0 to 0.3.
		if (val > 1.0f)
		{
			m_AGtweenParam1.Clear();
			m_AGtweenParam1.Add("from", m_ArrowBar.Value);
			m_AGtweenParam1.Add("to", 1.0f);
			m_AGtweenParam1.Add("time", ANIMATION_TIME);
			m_AGtweenParam1.Add("easetype", iTween.EaseType.easeOutCirc);
			m_AGtweenParam1.Add("onupdate", "tweenArrowGauge");
			m_AGtweenParam1.Add("onComplete", "tweenCompleteArrowGauge");
			m_AGtweenParam1.Add("onCompleteparams", lap_gauge);

			// Value tweens run on this object and call the handlers by name with each stepped
			// value.
			iTween.ValueTo(gameObject, m_AGtweenParam1);
		}
		else
		{
			m_AGtweenParam2.Clear();
			m_AGtweenParam2.Add("from", m_ArrowBar.Value);
			m_AGtweenParam2.Add("to", val);
			m_AGtweenParam2.Add("time", ANIMATION_TIME);
			m_AGtweenParam2.Add("easetype", iTween.EaseType.easeOutCirc);
			m_AGtweenParam2.Add("onupdate", "tweenArrowGauge");

			iTween.ValueTo(gameObject, m_AGtweenParam2);
		}
	}

	private void tweenArrowGauge(float val)
	{
		m_ArrowBar.Value = val;

		// A bar that reaches exactly 1.0 is shown as empty, which is how a full gauge rolls over.
		if (m_ArrowBar.Value == 1.0f)
		{
			m_ArrowBar.Value = 0.0f;
		}
	}

	/// <summary>
	/// Receives lap_gauge through onCompleteparams and starts the second leg from an empty bar.
	/// </summary>
	private void tweenCompleteArrowGauge(float val)
	{
		m_ArrowBar.Value = 0.0f;

		float ANIMATION_TIME = 0.5f;
		m_AGtweenParam3.Clear();
		m_AGtweenParam3.Add("from", 0.0f);
		m_AGtweenParam3.Add("to", val);
		m_AGtweenParam3.Add("time", ANIMATION_TIME);
		m_AGtweenParam3.Add("easetype", iTween.EaseType.easeOutCirc);
		m_AGtweenParam3.Add("onupdate", "tweenArrowGauge");

		iTween.ValueTo(gameObject, m_AGtweenParam3);
	}

	public void setStageNum(int stageNum)
	{
		// Stage numbers arrive zero-based and are shown one-based, so 0 shows 1.
		stageNum++;
		m_StageNum.Text = stageNum.ToString();

		return;
	}
}
