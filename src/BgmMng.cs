/*
 * Keeps one background-music player that survives scene loads, owns the AudioSources registered
 * with it and plays one of them at a time, chosen by GameObject name. Start registers every child
 * source at the global BGM volume and then starts the menu track.
 */
using UnityEngine;
using System.Collections.Generic;

public class BgmMng : MonoBehaviour {

    public static BgmMng m_Instance;
    private AudioSource m_NowBGM = null;
    public List<AudioSource> m_SoundList = new List<AudioSource>();
    #region FUNCTION
    /// <summary>
    /// Returns the cached instance, otherwise searches the scene, otherwise creates a new object
    /// carrying this component; only that last case logs a message.
    /// </summary>
    public static BgmMng GetInstance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = (BgmMng)FindObjectOfType(typeof(BgmMng));
            }
            if (null == m_Instance)
            {
                GameObject Newobj = new GameObject("BgmMng");
                m_Instance = (BgmMng)Newobj.AddComponent(typeof(BgmMng));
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
       
       AudioSource[] allAudioResource = GetComponentsInChildren<AudioSource>();
       for (int i = 0; i < allAudioResource.Length; i++)
       {
           addBGM(allAudioResource[i]);
       }
       
       Play("QR_MenuBGM");
	}

    public void addBGM(AudioSource audioSorc)
    {
        m_SoundList.Add(audioSorc);
        audioSorc.volume = GlobalValue.ms_BGMVolume;
    }

    public void setVolume( float val )
    {
        for( int i = 0 ; i < m_SoundList.Count; ++i )
        {
            m_SoundList[i].volume = val;
        }
    }

    public void Play(string bgmName)
    {
        // Asking for the track that is already current returns without restarting it; any other
        // name stops the current track first, and if no registered source has that name nothing
        // new starts.
        if (m_NowBGM)
        {
            if (m_NowBGM.name == bgmName)
                return;
            else
                m_NowBGM.Stop();
        }

        for (int i = 0; i < m_SoundList.Count; ++i)
        {
            if (bgmName == m_SoundList[i].name)
            {
                m_NowBGM = m_SoundList[i];
                m_NowBGM.Play();
                break;
            }
        }
    }

    #endregion
}
