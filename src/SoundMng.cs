/*
 * Gathers sound-effect AudioSources in one persistent singleton so their volume can be changed
 * together. Start registers the AudioSource components on this object and its active children.
 * Each registration applies GlobalValue.ms_SFXVolume, and setVolume pushes a new value to every
 * registered source without storing it, so sources added later take the global value.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundMng : MonoBehaviour
{
	public static SoundMng m_Instance = null;

    public List<AudioSource> m_SoundList = new List<AudioSource>();
    
    public static SoundMng GetInstance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(SoundMng)) as SoundMng;
            }

            if (null == m_Instance)
            {
                GameObject go = new GameObject("SoundMng");
                m_Instance = go.AddComponent(typeof(SoundMng)) as SoundMng;
                Debug.Log("Fail to get Manager Instance");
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

	void Start () 
    {
        // Includes this object's own AudioSources but, by default, skips inactive children.
        AudioSource[] soundArray = this.GetComponentsInChildren<AudioSource>();
        foreach(AudioSource sndTmp in soundArray)
            addEffectSound(sndTmp);
	}

    public void addEffectSound(AudioSource audioSorc)
    {
        m_SoundList.Add(audioSorc);
        audioSorc.volume = GlobalValue.ms_SFXVolume;
    }

    /// <summary>
    /// Does not change GlobalValue.ms_SFXVolume.
    /// </summary>
    public void setVolume(float val)
    {
        for (int i = 0; i < m_SoundList.Count; ++i)
            m_SoundList[i].volume = val;
    }
}
