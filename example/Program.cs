// The start: builds the scene, then reads commands from standard input, one a line.
using System;
using System.IO;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = Path.Combine(Environment.CurrentDirectory, "data");
			int seed = 1;
			string scene = "main";
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--data") data = Path.GetFullPath(args[i + 1]);
				else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
				else if (args[i] == "--scene") scene = args[i + 1];
			}
			Host host = new Host(data, seed, scene);
			host.Step();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (!host.Execute(line)) break;
			}
			return 0;
		}
	}
}
