/*
 * Keeps one quit component, found or else created on first access, that survives scene loads.
 * Quitting clears the static reference, and ApplicationQuit releases the Android plug-in before
 * asking the engine to quit.
 */
using UnityEngine;

public class QuitSystem : MonoBehaviour
{
	public static QuitSystem m_Instance = null;

	public static QuitSystem GetInstance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof(QuitSystem)) as QuitSystem;
			}

			if (null == m_Instance)
			{
				GameObject go = new GameObject("QuitSystem");
				m_Instance = go.AddComponent(typeof(QuitSystem)) as QuitSystem;
			}

			return m_Instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	public void OnApplicationQuit()
	{
		m_Instance = null;
	}

	/// <summary>
	/// Releases the plug-in and quits, as the main menu's exit does.
	/// </summary>
	public void ApplicationQuit()
	{
		AndroidManager.ReleaseApi();
		Application.Quit();
	}
}
