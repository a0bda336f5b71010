/*
 * Loads the named scene through the engine, replacing the current one.
 */
using UnityEngine;

public static class SPLASH_SYSTEM
{
	public static void CHANGE_SCENE_POST(string sceneName)
	{
		Application.LoadLevel(sceneName);
	}
}
