/*
 * Drives challenge mode from the title screen. Start taps through the menus and the third guide.
 * One test then plays a full round to the result screen, and the others call the bow's scoring,
 * the difficulty check and the result screen directly. Between them they check combo scoring, the
 * gauge that adds arrows, the difficulty steps, and the rules for the best record and the
 * currency.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ChallengeTests
{
	static Launch Start()
	{
		Launch game = new Launch();
		game.Run("wait 1.5", "tap btnChallenge", "wait 1", "tap btnStart", "tap btnGuideEnd3");
		return game;
	}

	[Fact]
	public void TenArrowsEndOnTheResultWithCurrencyAndANewBestRecord()
	{
		Launch game = Start();
		// Closing the third guide sets bit 2 of the saved Tutorial flags.
		Assert.Equal(2, PlayerPrefs.GetInt("Tutorial") & 2);
		Assert.False(PlayMng.GetInstance.m_OtherPlayer.activeSelf);
		game.Run("wait 3.1");
		Assert.True(game.Printed("[panel] bring in pnlMainGame"));
		game.Play(() => game.Printed("[panel] bring in pnlChallengeResult"), 200);
		Assert.True(game.Printed("[effect] eff_LastShot"));
		Assert.True(game.Printed("[effect] eff_GameOver"));

		cBow bow = PlayMng.GetInstance.m_MyBow;
		int total = bow.m_ChallageScore;
		Assert.True(total > 0);
		Assert.Equal(bow.m_FireArrowCnt.ToString(), game.Show("lblResultArrow"));
		Assert.Equal(string.Format("{0:N0}", total), game.Show("lblResultScore"));
		// The currency earned is a tenth of the score, capped at 50: a score of 734 gives 73,
		// which is then cut to 50.
		int qbig = System.Math.Min(total / 10, 50);
		Assert.Equal(qbig.ToString(), game.Show("lblResultQBig"));
		Assert.Equal(qbig, bow.m_QBig);
		game.Run("wait 1.6");
		Assert.True(game.Printed("[effect] eff_NewRecordStamp"));
		Assert.Equal(game.Show("lblResultScore"), game.Show("lblResultBest"));

		Launch again = game.Restart();
		again.Run("tap btnRanking");
		Assert.Equal(string.Format("{0:N0}", total), again.Show("lblBestScore"));
		Assert.Equal(bow.m_FireArrowCnt.ToString(), again.Show("lblBestArrow"));
		Assert.Equal(qbig, PlayMng.GetInstance.m_MyBow.m_QBig);
		again.NoException();
	}

	[Fact]
	public void NinesAndTensMultiplyByTheComboAndALowerScoreEndsIt()
	{
		Start();
		cBow bow = PlayMng.GetInstance.m_MyBow;
		foreach (int score in new[] { 9, 10, 9, 7, 10 }) bow.setScore(0, 0, score);
		// 9x1 + 10x2 + 9x3 + 7 + 10x1
		Assert.Equal(73, bow.m_ChallageScore);
		// The run 9, 10, 9 is the longest, at three; the 7 breaks it and the last 10 starts a new
		// run at one.
		Assert.Equal(3, bow.m_ComboMaxCount);
		Assert.Equal(1, bow.m_ComboCount);
		Assert.Equal("73", UIMng.GetInstance.m_scMainGame.m_ChallengeTotalScore.Text);
	}

	[Fact]
	public void TheGaugeFillsByScoreAndBonusAndEachFullGaugeAddsAnArrow()
	{
		Start();
		cBow bow = PlayMng.GetInstance.m_MyBow;
		bow.m_ArrowCount = 5;
		bow.m_AddArrowGauge = 0.5f;
		bow.setScore(0, 0, 10);
		bow.setScore(0, 0, 6);
		Assert.Equal(5, bow.m_ArrowCount);
		bow.setScore(0, 0, 10);
		// 0.75 + 0.15 + 0.75 passes one full arrow.
		Assert.Equal(6, bow.m_ArrowCount);

		// The gauge is not reset between these calls, so each check continues from whatever the
		// earlier scores left in it.
		bow.m_ArrowCount = 0;
		bow.setScore(0, 0, 9);
		Assert.Equal(1, bow.m_ArrowCount);
		bow.m_ArrowCount = 0;
		bow.setScore(0, 0, 5);
		Assert.Equal(0, bow.m_ArrowCount);
	}

	[Fact]
	public void DifficultyRisesOnceEveryCycleFromTheStartingCount()
	{
		Launch game = Start();
		game.Run("wait 4.2");
		LevelOfDifficulty level = LevelOfDifficulty.GetInstance;
		level.m_StartArrowCount = 2;
		level.m_CycleArrowCount = 3;
		cBow bow = PlayMng.GetInstance.m_MyBow;
		int raised = 0;
		for (int fired = 0; fired <= 10; fired++)
		{
			float before = level.m_DFCAim;
			bow.m_FireArrowCnt = fired;
			// Each pass sets the fired count and then enters the ready state, which is where the
			// difficulty check runs.
			bow.setState(cBow.ARCHER_STATE.eIDLE_RADAY);
			if (level.m_DFCAim > before) raised++;
		}
		// At 4, 7 and 10 arrows fired.
		Assert.Equal(3, raised);
		Assert.Equal(0.3f, level.m_DFCAim, 4);
	}

	[Fact]
	public void TheRecordIsKeptOnlyWhenStrictlyHigherAndTheCurrencyIsCapped()
	{
		Launch game = Start();
		uiBestRecord best = UIMng.GetInstance.m_scBestRecord;
		best.compareBestRecord(new QA_RECORD { m_Score = 500, m_ArrowCount = 10 });
		// An equal score does not replace the best, so the arrow count from the first record
		// stays.
		best.compareBestRecord(new QA_RECORD { m_Score = 500, m_ArrowCount = 12 });
		Assert.Equal(10, best.m_BestScore.m_ArrowCount);

		uiChallengeResult result = UIMng.GetInstance.m_scChallengeResult;
		result.setChallengeResult(10, 0, 0, 120);
		// 120 / 10 gives 12 currency.
		Assert.Equal(12, PlayMng.GetInstance.m_MyBow.m_QBig);
		result.setChallengeResult(10, 0, 0, 2000);
		// 2000 / 10 is 200, capped at 50, so the balance becomes 12 + 50 = 62.
		Assert.Equal(62, PlayMng.GetInstance.m_MyBow.m_QBig);
		game.Run("wait 1.6");
		Assert.True(game.Printed("[effect] eff_NewRecordStamp"));
		// Only the 2000 result beats the best of 500, so the stamp shows once.
		Assert.Equal(1, game.Count("[effect] eff_NewRecordStamp"));
	}
}
