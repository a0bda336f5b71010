/*
 * Loads the menus scene and checks its buttons. League buttons first ask for confirmation and, on
 * yes, set the league and load its scene. Buttons named by keys of the select-game XML become
 * tappable children of uiSelectGame, carrying their data, and some of them play an animation. The
 * other buttons load their own scenes, and the quit button releases the plugin and quits.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void ALeagueButtonAsksAndYesSetsTheLeagueAndLoadsItsScene()
	{
		Launch game = new Launch(scene: "menus");
		game.Run("tap bt_LeagueSlayHard");
		Assert.True(game.Printed("showAlertWithCallback(, 최강 대회로 이동합니다."));
		// Answering no keeps the default Normal league and loads no scene.
		game.Run("alert no");
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Assert.Equal(PlayMng.SelectLeague.Normal, PlayMng.GetInstance.m_SelectLeague);

		game.Run("tap bt_LeagueSlayHard", "alert yes");
		Assert.Equal(PlayMng.SelectLeague.Hard, PlayMng.GetInstance.m_SelectLeague);
		Assert.Equal("14.DifficultyLevel", Application.loadedLevelName);
		// The Good league button maps to the Easy league.
		game.Run("tap bt_LeagueSlayGood", "alert yes");
		Assert.Equal(PlayMng.SelectLeague.Easy, PlayMng.GetInstance.m_SelectLeague);
	}

	[Fact]
	public void EachXmlKeyIsBoundAsATappableChildAndListedOnesAnimate()
	{
		new Launch(scene: "menus");
		foreach (string key in new[] { "bt_Bow", "bt_Connect", "bt_League", "bt_Quiver", "bt_QuitGame", "bt_MyPage" })
		{
			GameObject button = GameObject.Find(key);
			Assert.Equal("uiSelectGame", button.transform.parent.name);
			Assert.NotNull(button.GetComponent<UIButton>());
			Assert.NotNull(button.GetComponent<BaseObject>().m_Data);
		}
		Assert.Equal("Anl_SelectGame", GameObject.Find("bt_Bow").GetComponent<Animation>().playing);
		Assert.Null(GameObject.Find("bt_Connect").GetComponent<Animation>());
		Assert.Equal("Anl_ArrowBonus", GameObject.Find("bt_Arrow07").GetComponent<Animation>().playing);
		Assert.Null(GameObject.Find("bt_Back").GetComponent<Animation>());
		// Binding a key that is not in the XML returns null and creates no object.
		Assert.Null(BaseObject.Bind(GameObject.Find("uiSelectGame"), UIMng.GetInstance.m_Xml_SelectGame, "bt_Missing"));
		Assert.Null(GameObject.Find("bt_Missing"));
	}

	[Fact]
	public void TheOtherButtonsLoadTheirScenesAndQuitQuits()
	{
		Launch game = new Launch(scene: "menus");
		PlayMng.GetInstance.isBonusETC = true;
		(string key, string scene)[] buttons = {
			("bt_Arrow03", "11.SelectCharacter"), ("bt_Back", "13.SelectLeague"), ("bt_LeagueSlayBoni", "12.BonusLeagueSelect"),
			("bt_SelectLeagueBack", "00.SelectGame"), ("bt_Bow", "667.QuibuilderMeung"), ("bt_Quiver", "08.ArrowQuivers"), ("bt_MyPage", "09.MyPage") };
		foreach ((string key, string scene) in buttons)
		{
			game.Run("tap " + key, "alert yes");
			Assert.Equal(scene, Application.loadedLevelName);
		}
		// One of the buttons in the loop clears the bonus flag that was set before it.
		Assert.False(PlayMng.GetInstance.isBonusETC);
		game.Run("tap bt_QuitGame", "alert yes");
		Assert.True(game.Printed("[android] release_api()"));
		Assert.True(Application.isQuitting);
	}
}
