/*
 * Holds app-wide settings in static fields with defaults. Awake overwrites each one from
 * PlayerPrefs only when its key exists and rebuilds the tutorial flags from the stored "Tutorial"
 * integer. Start then initialises the store manager.
 */
using UnityEngine;

public class GlobalValue : MonoBehaviour {
	
	public static bool ms_Vibration = true;
	public static bool ms_Touch = true;
	public static float ms_SFXVolume = 0.7f;
	public static float ms_BGMVolume = 0.7f;
	
	public static bool ms_TounaTutorial = false;
	public static bool ms_ChallTutorial = false;
	
	public static CTBitFlag ms_Tutorial = null;
	
	// Use this for initialization
	void Awake () {
		if(PlayerPrefs.HasKey("Virbration"))
		{
			// Any stored integer above zero counts as on; zero or below counts as off.
			ms_Vibration = PlayerPrefs.GetInt("Virbration") > 0 ? true : false;
		}
		if(PlayerPrefs.HasKey("Touch"))
		{
			ms_Touch = PlayerPrefs.GetInt("Touch") > 0 ? true : false;
		}
		if(PlayerPrefs.HasKey("SFXVolume")){
			ms_SFXVolume = PlayerPrefs.GetFloat("SFXVolume");
		}
		if(PlayerPrefs.HasKey("BGMVolume")){
			ms_BGMVolume = PlayerPrefs.GetFloat("BGMVolume");
		}

		ms_Tutorial = new CTBitFlag();
		if(PlayerPrefs.HasKey("Tutorial")) {
			// The stored int is cast to uint, which keeps all 32 bits as they are.
			ms_Tutorial.NewBit((uint)PlayerPrefs.GetInt("Tutorial"));
		}

	}

	void Start() {
//		 하나스토어 구매 시스템
		TStoreManager.Instance.Init();
	}
}
