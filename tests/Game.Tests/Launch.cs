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
	public readonly string Data;
	public Host Host;

	public Launch(string data = null, string scene = "main", int seed = 1)
	{
		Data = data ?? Path.Combine(Path.GetTempPath(), "archery-test-" + Guid.NewGuid().ToString("N"));
		Debug.Echo = false;
		Debug.Output.Clear();
		Host = new Host(Data, seed, scene);
		Host.Step();
	}

	/// <summary>The same data folder, started again.</summary>
	public Launch Restart() { return new Launch(Data); }

	public void Run(params string[] commands) { foreach (string c in commands) Host.Execute(c); }
	public bool Printed(string text) { return Debug.Output.Any(l => l.Contains(text)); }
	public int Count(string text) { return Debug.Output.Count(l => l.Contains(text)); }
	public string Show(string name) { return Host.Show(name); }
	public void NoException() { Assert.DoesNotContain(Debug.Output, l => l.StartsWith("[exception]")); }
}
