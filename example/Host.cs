// The start's loop: steps the engine at a fixed frame time and turns typed commands into input.
using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Owns the fixed-step clock and turns each typed command into input on live objects. Input
	/// commands step one frame after acting, wait steps many, and gizmos and show step none.
	/// </summary>
	public class Host
	{
		/// <summary>
		/// 0.02 s per step, so one simulated second is 50 steps.
		/// </summary>
		public const float FrameTime = 0.02f;
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		/// <summary>Launches the game: the data folder, the random seed and the scene.</summary>
		public Host(string dataDir, int seed, string scene)
		{
			Application.persistentDataPath = dataDir;
			// The project folder, where the text file tools read and write.
			Environment.CurrentDirectory = AppContext.BaseDirectory;
			ExampleScene.Build(scene);
			// The seed is set after Build, so any random draws made while building are not
			// governed by it.
			UnityEngine.Random.seed = seed;
		}

		public void Step() { Scene.Step(FrameTime); }
		/// <summary>
		/// The step count is the rounded quotient: 1 s gives 50 steps. 0.01 s gives
		/// Math.Round(0.5), which rounds to even, so 0 steps.
		/// </summary>
		public void Wait(float seconds) { for (int i = 0; i < (int)Math.Round(seconds / FrameTime); i++) Step(); }

		static GameObject Find(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go == null) Debug.Log("[host] no active object " + name);
			return go;
		}

		/// <summary>Runs one typed command; false when the game has quit.</summary>
		public bool Execute(string line)
		{
			// Only the first word picks the command. rest keeps the remaining text with its inner
			// spaces, so names like "Main Camera" survive.
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return true;
			string rest = line.Trim().Substring(w[0].Length).Trim();
			switch (w[0])
			{
				case "tap":
					{
						GameObject go = Find(rest);
						UIControl c = go ? go.GetComponent<UIControl>() : null;
						if (c) c.Tap(); else if (go) Debug.Log("[host] " + rest + " is not a control");
						Step();
						break;
					}
				case "slide":
					{
						// The value is whatever follows the last space, so the control name before
						// it may itself contain spaces.
						int at = rest.LastIndexOf(' ');
						GameObject go = Find(rest.Substring(0, at));
						if (go && go.GetComponent<UISlider>()) go.GetComponent<UISlider>().Slide(float.Parse(rest.Substring(at + 1), Inv));
						Step();
						break;
					}
				case "touch":
					if (w.Length > 1 && w[1] == "up") Input.TouchUp();
					else
					{
						cJoystick pad = (cJoystick)UnityEngine.Object.FindObjectOfType(typeof(cJoystick));
						// With four words, for example "touch down 120 300", the touch lands at
						// (120, 300). Otherwise it lands on the joystick's centre, or at zero when
						// no joystick exists.
						Vector2 pos = w.Length > 3 ? new Vector2(float.Parse(w[2], Inv), float.Parse(w[3], Inv)) : pad ? pad.m_Center : Vector2.zero;
						Input.TouchDown(pos);
					}
					Step();
					break;
				case "tilt":
					Input.acceleration = new Vector3(float.Parse(w[1], Inv), float.Parse(w[2], Inv), float.Parse(w[3], Inv));
					Step();
					break;
				case "key":
					Input.PressKey(rest);
					Step();
					break;
				case "wait":
					Wait(float.Parse(rest, Inv));
					break;
				case "alert":
					// yes sends onYes, no sends onNo, and any other answer sends onOk.
					AndroidJavaObject.Activity.AnswerAlert(rest == "yes" ? "onYes" : rest == "no" ? "onNo" : "onOk");
					Step();
					break;
				case "gizmos":
					Scene.DrawGizmos(rest == "selected");
					break;
				case "show":
					Debug.Log("[show] " + rest + " = " + Show(rest));
					break;
				case "quit":
					return false;
				default:
					Debug.Log("[host] unknown command " + w[0]);
					break;
			}
			// Quit ends the loop directly. Every other command also ends it once the application
			// reports it is quitting.
			return !Application.isQuitting;
		}

		/// <summary>A label's text or a control's value.</summary>
		public static string Show(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go == null) return "(not shown)";
			// The checks run in this order, so the first matching component decides the shown
			// value. An object with none of them reports "active".
			if (go.GetComponent<SpriteText>()) return go.GetComponent<SpriteText>().Text;
			if (go.GetComponent<UISlider>()) return go.GetComponent<UISlider>().Value.ToString(Inv);
			if (go.GetComponent<UIRadioBtn>()) return go.GetComponent<UIRadioBtn>().Value.ToString();
			if (go.GetComponent<UIProgressBar>()) return go.GetComponent<UIProgressBar>().Value.ToString(Inv);
			if (go.GetComponent<GUIText>()) return go.GetComponent<GUIText>().text;
			return "active";
		}
	}
}
