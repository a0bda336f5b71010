/*
 * Checks the options box and the controls it sets. Volumes change at once but are saved only when
 * the box closes, touch mode aims with the pad and tilt mode with the accelerometer, and a hit
 * vibrates only when vibration is on. Also checks the exit, pause and back-key prompts for each
 * screen and the text sent when sharing. Aiming starts a tournament match and holds a finger down,
 * so each control test begins mid-aim.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OptionTests
{
	[Fact]
	public void OptionsShowTheSettingsChangeVolumesAtOnceAndAreSavedOnClose()
	{
		Launch game = new Launch();
		Assert.Equal("True", game.Show("rdoTouch"));
		Assert.Equal("False", game.Show("rdoTilt"));
		Assert.Equal("0.7", game.Show("sldBGM"));
		game.Run("tap btnOption", "slide sldBGM 0.3", "slide sldSFX 0.2", "tap rdoTilt");
		Assert.All(BgmMng.GetInstance.m_SoundList, s => Assert.Equal(0.3f, s.volume));
		Assert.All(SoundMng.GetInstance.m_SoundList, s => Assert.Equal(0.2f, s.volume));
		// The sliders change the sound sources at once but write nothing to the preferences until
		// the box closes.
		Assert.False(PlayerPrefs.HasKey("BGMVolume"));
		game.Run("tap btnOptionClose");
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("BGMVolume"));
		// Choosing tilt saves Touch as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("Touch"));

		Launch again = game.Restart();
		Assert.Equal("True", again.Show("rdoTilt"));
		Assert.Equal("0.3", again.Show("sldBGM"));
		// After the restart, the saved volume is applied to the menu music.
		Assert.Equal(0.3f, GameObject.Find("QR_MenuBGM").GetComponent<AudioSource>().volume);
	}

	static Launch Aiming(bool touch, bool vibration, Vector2 finger)
	{
		Launch game = new Launch();
		// The switches are set directly on the statics after launch, bypassing the options box.
		GlobalValue.ms_Touch = touch;
		GlobalValue.ms_Vibration = vibration;
		game.Run("wait 1.5", "tap btnTournament", "wait 0.2", "tap btnStart", "tap btnGuideEnd2", "wait 6.4");
		Input.TouchDown(finger);
		game.Run("wait 0.8");
		return game;
	}

	[Fact]
	public void ThePadAimsInTouchControlAndAHitVibrates()
	{
		Launch game = Aiming(true, true, new Vector2(260, 200));
		MouseLook look = PlayMng.GetInstance.m_MyBow.m_camMain.GetComponent<MouseLook>();
		Assert.True(look.enabled);
		Assert.True(look.m_RotationX > 0);
		game.Run("touch up", "wait 3");
		Assert.True(game.Printed("[device] vibrate"));
	}

	[Fact]
	public void TiltAimsInTiltControlAndNoVibrationWhenOff()
	{
		Launch game = Aiming(false, false, new Vector2(240, 200));
		MouseLook look = PlayMng.GetInstance.m_MyBow.m_camMain.GetComponent<MouseLook>();
		float before = look.m_RotationY;
		game.Run("tilt -0.9 0 -0.5", "wait 0.3");
		Assert.True(look.m_RotationY > before + 1);
		game.Run("touch up", "wait 3");
		Assert.True(game.Printed("Arrow Hit"));
		Assert.False(game.Printed("[device] vibrate"));
	}

	[Fact]
	public void ExitAsksAndYesReleasesThePluginAndQuits()
	{
		Launch game = new Launch();
		game.Run("wait 1.5", "tap btnExit");
		Assert.Equal("Exit Game?", game.Show("lblMessage"));
		// The prompt pauses the game by setting the time scale to zero.
		Assert.Equal(0, Time.timeScale);
		Assert.False(game.Host.Execute("tap btnYes"));
		Assert.True(game.Printed("[android] release_api()"));
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void ReturningFromAMatchResetsForANewGame()
	{
		Launch game = new Launch();
		game.Run("wait 1.5", "tap btnChallenge", "wait 0.2", "tap btnStart", "tap btnGuideEnd3", "wait 4.6");
		game.Play(() => game.Printed("Arrow Hit"), 10);
		game.Run("tap btnPause");
		Assert.Equal("Return Main Menu?", game.Show("lblMessage"));
		float frozen = Time.time;
		game.Run("wait 1");
		// With the time scale at zero, waiting does not advance the game clock.
		Assert.Equal(frozen, Time.time);
		// No closes the box, and the back key opens the same prompt again.
		game.Run("tap btnNo", "key escape");
		Assert.Equal("Return Main Menu?", game.Show("lblMessage"));
		game.Run("tap btnYes");
		PlayMng play = PlayMng.GetInstance;
		Assert.Empty((CArrow[])Object.FindObjectsOfType(typeof(CArrow)));
		Assert.Equal(PlayMng.ARCHER_TYPE.NONE_ARCHER, play.getMyArcher());
		Assert.Null(play.m_MyPlayer.GetComponentInChildren<CharacterSet>());
		Assert.Equal("SelectCameraPos", CameraMng.GetInstance.m_MainCamera.transform.parent.name);
		Assert.Equal("[panel] bring in pnlTitle", Debug.Output.Last(l => l.StartsWith("[panel]")));
		Assert.Equal(SceneMng.PLAY_SCENE.MAIN_MENU_SCENE, SceneMng.GetInstance.getPlayScene());
		// The menu music has been played twice: once at launch and once on returning.
		Assert.Equal(2, game.Count("[sound] QR_MenuBGM"));

		game.Run("tap btnTournament", "wait 0.2", "tap btnStart", "tap btnGuideEnd2", "wait 4.2");
		// The new tournament starts again at stage 1.
		Assert.Equal(1, play.m_StageNum);
		Assert.True(play.m_OtherPlayer.activeSelf);
		game.NoException();
	}

	[Fact]
	public void TheBackKeyAsksByScreenAndClosesAnOpenBox()
	{
		Launch game = new Launch();
		game.Run("wait 1.5");
		foreach (SceneMng.PLAY_SCENE scene in System.Enum.GetValues(typeof(SceneMng.PLAY_SCENE)))
		{
			// Archer select, ranking and shop are skipped; every other scene is set directly
			// before the back key is pressed.
			if (scene != SceneMng.PLAY_SCENE.SECECT_ARCHER_SCENE && scene != SceneMng.PLAY_SCENE.RANKING_SCENE && scene != SceneMng.PLAY_SCENE.SHOP_SCENE)
				SceneMng.GetInstance.setPlayScene(scene);
			else continue;
			game.Run("key escape");
			// Scenes ordered before the main game ask to exit, and later ones ask to return to the
			// main menu.
			Assert.Equal(scene < SceneMng.PLAY_SCENE.MAINGAME_SCENE ? "Exit Game?" : "Return Main Menu?", game.Show("lblMessage"));
			// A second back key closes the open box and restores the time scale to 1.
			game.Run("key escape");
			Assert.Equal("(not shown)", game.Show("lblMessage"));
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void SharingSendsTheMessagesAndTheResultsCarryTheScore()
	{
		Launch game = new Launch();
		game.Run("wait 1.5", "tap btnFacebook", "tap btnKakao");
		Assert.True(game.Printed("[android] fb_postMessage(Eureca!"));
		Assert.True(game.Printed("market://details?id=com.CynoNix.QueensArrow)"));
		PlayMng.GetInstance.m_MyBow.m_ChallageScore = 345;
		game.Run("tap btnResultFacebook", "tap btnResultKakao");
		// The result-screen share carries the bow's challenge score.
		Assert.True(game.Printed("[android] fb_postMessage( I have scored 345!"));
		Assert.True(game.Printed("퀸즈 애로우에서 345점"));
	}
}
