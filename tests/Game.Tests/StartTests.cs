using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LaunchShowsTheTitleWithItsMusicAndPluginCalls()
	{
		Launch game = new Launch();
		game.Run("wait 2");
		Assert.True(game.Printed("[panel] bring in pnlTitle"));
		Assert.True(game.Printed("[sound] QR_MenuBGM"));
		foreach (string call in new[] { "ad_load", "ad_show", "fb_init", "gp_init", "ts_initAPLib" })
			Assert.True(game.Printed("[android] " + call + "("), call);
		game.NoException();
	}

	[Fact]
	public void SavedStateIsReadBackOnTheNextLaunch()
	{
		Launch game = new Launch();
		game.Run("wait 1.5", "tap btnOption", "tap rdoTilt", "tap rdoVibrationOff", "slide sldSFX 0.25", "slide sldBGM 0.5", "tap btnOptionClose");
		PlayMng.GetInstance.m_ClearChar[3] = true;
		PlayMng.GetInstance.m_MyBow.addQBig(4321);
		UIMng.GetInstance.m_scBestRecord.compareBestRecord(new QA_RECORD { m_ArrowCount = 12, m_MaxCombo = 4, m_Country = 3, m_Score = 777 });
		UIMng.GetInstance.m_scShop.m_BowInfoList[1].m_State.InsertBit((uint)uiShopItem.ITEM_STATE.eBUY);
		UIMng.GetInstance.showShop();
		game.Run("tap btnShopClose");

		Launch again = game.Restart();
		Assert.False(GlobalValue.ms_Touch);
		Assert.False(GlobalValue.ms_Vibration);
		Assert.Equal(0.25f, GlobalValue.ms_SFXVolume);
		Assert.Equal(0.5f, GlobalValue.ms_BGMVolume);
		Assert.Equal(4321, PlayMng.GetInstance.m_MyBow.m_QBig);
		Assert.Equal("4,321", UIMng.GetInstance.m_scShop.m_QBig.Text);
		Assert.True(PlayMng.GetInstance.m_ClearChar[3]);
		Assert.Equal(1, PlayMng.GetInstance.getClearCount());
		Assert.Equal(777, UIMng.GetInstance.m_scBestRecord.m_BestScore.m_Score);
		Assert.True(UIMng.GetInstance.m_scShop.m_BowInfoList[1].m_State.IsBit((uint)uiShopItem.ITEM_STATE.eBUY));
		again.NoException();
	}
}
