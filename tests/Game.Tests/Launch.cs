using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Launches the example's scene in a data folder of its own, as a player starts the game.</summary>
public class Launch
{
	public readonly string Data, Scene;
	public Host Host;

	public Launch(string data = null, string scene = "main", int seed = 1)
	{
		Scene = scene;
		Data = data ?? Path.Combine(Path.GetTempPath(), "archery-test-" + Guid.NewGuid().ToString("N"));
		// A new process starts with the game's statics at the values their declarations give.
		GlobalValue.ms_Vibration = GlobalValue.ms_Touch = true;
		GlobalValue.ms_SFXVolume = GlobalValue.ms_BGMVolume = 0.7f;
		AdvertisementManager.IsAdvVisible = AdvertisementManager.m_adShowing = false;
		cTarget.ms_bHited = false;
		cBow.m_ChangeCamera = true;
		Debug.Echo = false;
		Debug.Output.Clear();
		Host = new Host(Data, seed, scene);
		Host.Step();
	}

	/// <summary>The same data folder, started again.</summary>
	public Launch Restart() { return new Launch(Data, Scene); }

	public void Run(params string[] commands) { foreach (string c in commands) Host.Execute(c); }
	public bool Printed(string text) { return Debug.Output.Any(l => l.Contains(text)); }
	public int Count(string text) { return Debug.Output.Count(l => l.Contains(text)); }
	public string Show(string name) { return Host.Show(name); }
	/// <summary>Plays as a player would: aims when the bow is ready and lets go half a second later.</summary>
	public void Play(Func<bool> until, float maxSeconds)
	{
		BowAim aim = (BowAim)UnityEngine.Object.FindObjectOfType(typeof(BowAim));
		float held = -1;
		for (float t = 0; t < maxSeconds && !until(); t += Host.FrameTime)
		{
			if (held < 0 && aim.enabled && Input.touchCount == 0) { Input.TouchDown(new Vector2(240, 200)); held = 0; }
			else if (held >= 0 && (held += Host.FrameTime) >= 0.5f) { Input.TouchUp(); held = -1; }
			Host.Step();
		}
	}

	public void NoException() { Assert.DoesNotContain(Debug.Output, l => l.StartsWith("[exception]")); }
}
