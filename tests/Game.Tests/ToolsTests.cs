using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolsTests
{
	[Fact]
	public void TheRankingTableKeepsTheTenBestHighestFirstAndReadsThemBack()
	{
		Launch game = new Launch(scene: "tools");
		uiRanking table = Object.FindObjectOfType(typeof(uiRanking)) as uiRanking;
		Assert.False(Util.findRecursive(table.transform, "Rank1").gameObject.activeSelf);
		for (int i = 1; i <= 12; i++)
			table.setNewRanking(new RANKING { m_Score = i * 100, m_Country = i % 8, m_ClearStage = i % 9 });
		Assert.Equal(10, table.m_Ranking.Count);
		Assert.Equal(1200, table.m_Ranking[0].m_Score);
		Assert.Equal(300, table.m_Ranking[9].m_Score);

		Launch again = game.Restart();
		uiRanking read = Object.FindObjectOfType(typeof(uiRanking)) as uiRanking;
		again.Host.Step();
		Assert.Equal(Enumerable.Range(3, 10).Reverse().Select(i => i * 100), read.m_Ranking.Select(r => r.m_Score));
		Assert.True(Util.findRecursive(read.transform, "Rank10").gameObject.activeSelf);
		read.viewRanking();
		Transform first = Util.findRecursive(read.transform, "Rank1");
		Assert.Equal("1200", Util.findRecursive(first, "textScore").GetComponent<SpriteText>().Text);
		Assert.Equal("3", Util.findRecursive(first, "textStage").GetComponent<SpriteText>().Text);
		Assert.Equal("UI/" + UIMng.ms_strNationFlag[4], Util.findRecursive(first, "ssCountry").GetComponent<MeshRenderer>().material.mainTexture.name);
	}

	[Fact]
	public void TheCurvedWallIsBuiltAlongTheCurveOnTheGround()
	{
		Launch game = new Launch(scene: "tools");
		CurvedWall wall = Object.FindObjectOfType(typeof(CurvedWall)) as CurvedWall;
		Mesh mesh = wall.wall.GetComponent<MeshFilter>().sharedMesh;
		ObvobexBezierCurve curve = wall.GetComponent<ObvobexBezierCurve>();
		Vector3[] points = curve.GetCurvePoints();
		Assert.Equal(21, points.Length);
		// Four corners a step, from the first way point on: ground and top at each end.
		Assert.Equal(0f, mesh.vertices[1].y, 3);
		Assert.Equal(1f, mesh.vertices[0].y, 3);
		float[] tops = Enumerable.Range(0, 20).Select(i => mesh.vertices[i * 4 + 3].y).ToArray();
		Assert.Equal(new float[] { 2, 3, 4, 5, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 5, 4, 3, 2, 1, 0 }, tops);
		Assert.Equal(points[0].x, mesh.vertices[0].x, 3);
		Assert.Equal(mesh.vertices.Length, mesh.uv2.Length);
		Assert.Equal(mesh.vertices.Length, mesh.normals.Length);
		Assert.Equal(new Vector3(0, 0.1f, 0), wall.wall.transform.localPosition);

		// A wall saved with an empty mesh filter is built anew when it wakes.
		Scene.BeginLoad();
		CurvedWall copy = ((GameObject)Object.Instantiate(wall.gameObject)).GetComponent<CurvedWall>();
		copy.wall.GetComponent<MeshFilter>().sharedMesh = null;
		Scene.EndLoad();
		game.Host.Step();
		Assert.Equal(mesh.vertices, copy.wall.GetComponent<MeshFilter>().sharedMesh.vertices);
	}

	[Fact]
	public void TheTrajectoryLandsOnThePlaneAndIsDrawn()
	{
		Launch game = new Launch(scene: "tools");
		game.Host.Step();
		cTrajectorySimulation sim = Object.FindObjectOfType(typeof(cTrajectorySimulation)) as cTrajectorySimulation;
		Assert.Equal("Ground", sim.hitObject.name);
		string text = game.Show("ArrowDistance");
		Assert.StartsWith("Land Dist : ", text);
		// 20 units/s at 30 degrees from 1.5 up lands about 37 away.
		Assert.InRange(float.Parse(text.Substring(12), System.Globalization.CultureInfo.InvariantCulture), 35f, 39f);
		Assert.Equal(50, sim.sightLine.positions.Count);
		Assert.Equal(new Vector3(0, 1.5f, 0), sim.sightLine.positions[0]);
	}

	[Fact]
	public void TheGizmoPassDrawsBonesOfABipedAndTheCurve()
	{
		Launch game = new Launch(scene: "tools");
		game.Run("gizmos");
		Assert.True(game.Printed("[gizmo] sphere (0.0, 1.3, 0.0) r=0.01"));
		Assert.True(game.Printed("[gizmo] line (0.0, 1.3, 0.0) (0.0, 1.0, 0.0)"));
		Assert.Null(GameObject.Find("Loose Bone").GetComponent<CsBipedBone>());
		Assert.Equal(21, game.Count("[gizmo] line") - 1);
		GameObject.Find("Biped").GetComponent<CsBiped>().showBones = false;
		Debug.Output.Clear();
		game.Run("gizmos selected");
		Assert.False(game.Printed("[gizmo] sphere"));
	}

	[Fact]
	public void CameraLayersApplyTheirDistancesAndAnswerByIdAndName()
	{
		new Launch(scene: "tools");
		CameraLayersDistance layers = Object.FindObjectOfType(typeof(CameraLayersDistance)) as CameraLayersDistance;
		Assert.Equal(150f, layers.camera.layerCullDistances[9]);
		Assert.True(layers.HasLayer(9));
		Assert.False(layers.HasLayer(8));
		Assert.True(layers.HasLayer("Ground"));
		Assert.False(layers.HasLayer("Water"));
	}

	[Fact]
	public void EffectsAreFoundBeforeTheManagerStartsAndAfterTheOldOnesAreGone()
	{
		Launch game = new Launch(scene: "tools");
		ParticleEmitter first = Effect("eff_WIN");
		// No manager in this scene: the first call makes one and emits in the same frame.
		EffectMng.GetInstance.emitEffect("eff_WIN");
		Assert.True(first.emit);
		game.Host.Step();
		// The effect goes with the scene that held it, and the next scene's own is played.
		Object.DestroyImmediate(first.gameObject);
		ParticleEmitter next = Effect("eff_WIN");
		EffectMng.GetInstance.emitEffect("eff_WIN");
		Assert.True(next.emit);
	}

	static ParticleEmitter Effect(string name)
	{
		GameObject e = new GameObject(name);
		e.tag = "EFFECT_EMIT";
		return e.AddComponent<ParticleEmitter>();
	}

	[Fact]
	public void AdsAndAlertsReachThePlugin()
	{
		Launch game = new Launch();
		AdvertisementManager.EnableAds();
		Assert.True(AdvertisementManager.IsAdvVisible);
		AdvertisementManager.HideAds();
		Assert.False(AdvertisementManager.IsAdvVisible);
		AdvertisementManager.ShowAds();
		Assert.True(AdvertisementManager.IsAdvVisible);
		AdvertisementManager.DisableAds();
		Assert.False(AdvertisementManager.IsAdvVisible);
		Assert.Equal(new[] { "EnableAds()", "HideAdv()", "ShowAdv()", "DisableAds()" }, AndroidJavaObject.Activity.calls.Skip(AndroidJavaObject.Activity.calls.Count - 4));

		AlertDialog.showAlert("Hello");
		Assert.True(game.Printed("[android] showAlert(Hello)"));
		AlertDialog.showAlert("Done", "SceneMng");
		Assert.True(game.Printed("[android] showAlertWithCallback(, Done, False, SceneMng)"));
		game.Run("wait 1.5");
		UIMng.GetInstance.showModalBox("Exit Game?", 0, null);
		AlertDialog.showAlertYesNo("Leave?", "pnlTitle");
		game.Run("alert no");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("(not shown)", game.Show("lblMessage"));
		AlertDialog.showAlertYesNo("Back?", "SceneMng");
		game.Run("alert yes");
		Assert.Equal("[panel] bring in pnlTitle", Debug.Output.Last(l => l.StartsWith("[panel]")));
		Assert.Equal(SceneMng.PLAY_SCENE.MAIN_MENU_SCENE, SceneMng.GetInstance.getPlayScene());
	}

	[Fact]
	public void TextFilesScreenLabelsAndSpriteCells()
	{
		Launch game = new Launch(scene: "tools");
		game.Run("key r");
		Assert.Equal(new[] { "Korea", "0", "Italy", "1", "Japan", "2" }, Debug.Output.Skip(Debug.Output.Count - 6));
		game.Run("key t");
		Assert.True(File.Exists("333.txt"));
		Assert.True(game.Printed("한글문자 출력"));
		Assert.Equal("480", game.Show("textWidth"));
		Assert.Equal("800", game.Show("textHeight"));
		Material sheet = GameObject.Find("SpriteSheet").GetComponent<MeshRenderer>().material;
		Assert.Equal(new Vector2(0.25f, 0.5f), sheet.mainTextureOffset);
		Assert.Equal(new Vector2(0.25f, 0.5f), sheet.mainTextureScale);
		// On a sheet of three rows, index 0 is the top row's first cell.
		GameObject rows = new GameObject("ThreeRows");
		Material cells = rows.AddComponent<MeshRenderer>().material;
		SpriteIndexing si = rows.AddComponent<SpriteIndexing>();
		si._uvTieX = 4; si._uvTieY = 3; si.m_Index = 0;
		game.Host.Step();
		Assert.Equal(2f / 3, cells.mainTextureOffset.y, 4);
	}
}
