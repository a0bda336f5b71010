/*
 * Runs the options screen. The radio buttons flip the global touch/tilt and vibration flags as
 * soon as they are tapped, and the sliders push volume straight to the sound and music managers.
 * On the first Update the controls are filled from GlobalValue, once. Close copies the slider
 * values into GlobalValue and writes all four settings to PlayerPrefs.
 */
using UnityEngine;

public class uiOption : MonoBehaviour 
{
	public UIRadioBtn	m_Touch;
	public UIRadioBtn	m_Tilt;
	
	public UIRadioBtn	m_VibrationOn;
	public UIRadioBtn	m_VibrationOff;
	
	public UISlider	m_SFXVolume;
	public UISlider	m_BGMVolume;
	
	public UIButton	m_Close;

	/// <summary>
	/// Set by setOption so the controls are loaded from GlobalValue only once for this component.
	/// </summary>
	bool 	m_Start = false;
	
	// Use this for initialization
	void Start () 
	{
		m_Touch.AddInputDelegate(this.eventTouch);
		m_Tilt.AddInputDelegate(this.eventTilt);
		
		m_VibrationOn.AddInputDelegate(this.eventVibrationOn);
		m_VibrationOff.AddInputDelegate(this.eventVibrationOff);

		m_SFXVolume.SetValueChangedDelegate(this.eventSFXVolume);
		m_BGMVolume.SetValueChangedDelegate(this.eventBGMVolume);
		
		m_Close.AddInputDelegate(this.eventClose);

		return;
	}
	void eventTouch(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("eventTouch - TAP");

			// Touch and tilt share one flag: true means touch, false means tilt.
			GlobalValue.ms_Touch = true;

			return;
		}
		return;
	}
	
	void eventTilt(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("eventmTilt - TAP");
			
			GlobalValue.ms_Touch = false;
		}
		return;
	}
	
	void eventVibrationOn(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("eventVibrationOn - TAP");
			GlobalValue.ms_Vibration = true;
		}
		return;
	}
	
	void eventVibrationOff(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("eventVibrationOff - TAP");
			
			GlobalValue.ms_Vibration = false;
		}
		return;
	}	
	void eventClose(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("eventClose - TAP");
			
			// Nothing is written to PlayerPrefs until Close is tapped.
			setPlayerPerfs();
		}
		return;
	}

	void eventSFXVolume(IUIObject obj)
	{
		Debug.Log("eventSFXVolume - TAP  " + ((UISlider)obj).Value);
		float val = ((UISlider)obj).Value;

		// Applied live; GlobalValue.ms_SFXVolume is updated only when Close is tapped.
		SoundMng.GetInstance.setVolume(val);
	}	
	void eventBGMVolume(IUIObject obj)
	{
		Debug.Log("eventBGMVolume - TAP  " + ((UISlider)obj).Value);
		float val = ((UISlider)obj).Value;
		
		BgmMng.GetInstance.setVolume(val);
	}	
	
	void setPlayerPerfs()
	{
		// Booleans are stored as 1 or 0 under the keys "Touch" and "Virbration".
		PlayerPrefs.SetInt("Touch", GlobalValue.ms_Touch == true ? 1 : 0);
		PlayerPrefs.SetInt("Virbration", GlobalValue.ms_Vibration == true ? 1 : 0);
			
		// Slider values become the global volumes here, not while the sliders are dragged.
		GlobalValue.ms_SFXVolume = m_SFXVolume.Value;
		GlobalValue.ms_BGMVolume = m_BGMVolume.Value;

		PlayerPrefs.SetFloat("SFXVolume", GlobalValue.ms_SFXVolume);
		PlayerPrefs.SetFloat("BGMVolume", GlobalValue.ms_BGMVolume);
	}
		
	// Update is called once per frame	
	void Update() 
	{
		if (m_Start == false)
		{
			// Runs on the first frame, after Start has wired the delegates, and never again.
			setOption();
		}
	}
	void setOption()
	{
		m_Start = true;
		// Control Type
		m_Touch.Value = GlobalValue.ms_Touch;
		// Each radio pair is given opposite values so exactly one of the two is on.
		m_Tilt.Value = (!GlobalValue.ms_Touch);

		// Virbration Setting
		m_VibrationOn.Value = GlobalValue.ms_Vibration;
		m_VibrationOff.Value = (!GlobalValue.ms_Vibration);

		m_SFXVolume.Value = GlobalValue.ms_SFXVolume;
		m_BGMVolume.Value = GlobalValue.ms_BGMVolume;
		
		return;
	}
}
