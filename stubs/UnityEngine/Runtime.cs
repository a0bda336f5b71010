// Stand-in for the game engine's runtime services: time, input set by the host, saved
// preferences, application and screen, logging, resources and the device's vibration.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	/// <summary>
	/// The type argument is ignored here, unlike Unity, which adds the required component when this
	/// one is added.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public static class Time
	{
		public static float time, deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		internal static void Reset() { time = deltaTime = 0; timeScale = 1; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	/// <summary>Input as the host sets it: one finger, keys pressed for one frame, the accelerometer.</summary>
	public static class Input
	{
		static bool s_Down;
		static Touch s_Touch;
		static HashSet<string> s_KeysDown = new HashSet<string>();
		public static Vector3 acceleration;

		internal static void Reset() { s_Down = false; s_KeysDown.Clear(); acceleration = Vector3.zero; }

		public static int touchCount { get { return s_Down ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (!s_Down || index != 0) throw new ArgumentException("Index out of bounds.");
			return s_Touch;
		}

		/// <summary>The host puts a finger down, or moves the one that is down.</summary>
		public static void TouchDown(Vector2 position)
		{
			if (s_Down && s_Touch.phase != TouchPhase.Ended)
			{
				s_Touch.position = position;
				s_Touch.phase = TouchPhase.Moved;
				return;
			}
			s_Down = true;
			s_Touch = new Touch { fingerId = 0, position = position, phase = TouchPhase.Began };
		}
		/// <summary>The host lifts the finger: Ended for the next frame, then gone.</summary>
		public static void TouchUp() { if (s_Down) s_Touch.phase = TouchPhase.Ended; }
		public static void PressKey(string name) { s_KeysDown.Add(name.ToLowerInvariant()); }

		public static bool GetKeyDown(string name) { return s_KeysDown.Contains(name.ToLowerInvariant()); }
		/// <summary>
		/// Both GetKeyUp overloads are true on the frame a key is pressed here, unlike Unity, where
		/// GetKeyUp is true on the frame the key is released.
		/// </summary>
		public static bool GetKeyUp(string name) { return GetKeyDown(name); }
		public static bool GetKeyUp(KeyCode key) { return GetKeyDown(key.ToString()); }

		internal static void EndFrame()
		{
			s_KeysDown.Clear();
			if (!s_Down) return;
			if (s_Touch.phase == TouchPhase.Ended) s_Down = false;
			else s_Touch.phase = TouchPhase.Stationary;
		}
	}

	/// <summary>Preferences kept in a text file in the data folder.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;
		static string File_ { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Reset() { s_Values = null; }
		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, string>();
				if (File.Exists(File_))
					foreach (string line in File.ReadAllLines(File_))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) s_Values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				return s_Values;
			}
		}
		static void Set(string key, string value)
		{
			Values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in s_Values) lines.Add(p.Key + "\t" + p.Value);
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(File_, lines);
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { string v; return Values.TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		/// <summary>
		/// Does nothing here because every Set writes the file at once, unlike Unity, which writes
		/// preferences to disk on Save or on quit.
		/// </summary>
		public static void Save() { }
	}

	public static class Application
	{
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "archery-data");
		public static bool isQuitting;
		public static string loadedLevelName = string.Empty;
		/// <summary>
		/// Always true in this stub, unlike Unity, where it is false in the editor outside play
		/// mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		internal static void Reset() { isQuitting = false; loadedLevelName = string.Empty; PlayerPrefs.Reset(); }
		public static void Quit() { isQuitting = true; Debug.Log("[app] quit"); }
		/// <summary>
		/// Only records the name and logs it, unlike Unity, which loads the scene.
		/// </summary>
		public static void LoadLevel(string name) { loadedLevelName = name; Debug.Log("[app] load level " + name); }
	}

	public static class Screen
	{
		public static int width = 480, height = 800;
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("[device] vibrate"); }
	}

	public static class Debug
	{
		/// <summary>Everything the game printed, for the host and the tests to read.</summary>
		public static List<string> Output = new List<string>();
		public static bool Echo = true;
		public static void Log(object message)
		{
			string s = message == null ? "Null" : message.ToString();
			Output.Add(s);
			if (Echo) Console.WriteLine(s);
		}
		public static void LogError(object message) { Log("[error] " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Resources
	{
		/// <summary>No art ships: each path loads a blank placeholder texture named after it.</summary>
		public static Object Load(string path) { return new Texture { name = path }; }
		public static void UnloadUnusedAssets() { }
	}
}
