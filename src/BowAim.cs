/*
 * Turns one touch into an aim-then-fire sequence for the player's bow: a press on touch 0 puts the
 * bow in aim state, and the end of that same touch puts it in fire state. endAim clears the press,
 * disables this component and hides the aim UI.
 */
using UnityEngine;

public class BowAim : MonoBehaviour {

    private bool m_PushStart = false;
    private int m_FireTouchID = -1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	 void Update () 
	{  
        // Input is ignored while the game is paused with a time scale of zero.
        if (Time.timeScale == 0)
            return;

        TouchPhaseEnum phase;
       
       if(m_PushStart == false)
       {
         if( TouchManager.GetTouchPhase(0 , out phase ) )
         {
             if (phase == TouchPhaseEnum.BEGAN)
             {
                 m_PushStart = true;
                 m_FireTouchID = 0;

                 PlayMng.GetInstance.m_MyBow.setState(cBow.ARCHER_STATE.eAIM_ARCHER);
             }
         }
       }
       else
       {
           if (m_FireTouchID != -1 && TouchManager.GetTouchPhase(m_FireTouchID, out phase) && phase == TouchPhaseEnum.ENDED)
           {       
               PlayMng.GetInstance.m_MyBow.setState(cBow.ARCHER_STATE.eFIRE_ARCHER);
           }
       }
	}

    public void endAim()
    {
        m_FireTouchID = -1;
        m_PushStart = false;
        this.enabled = false;
        UIMng.GetInstance.m_scMainGame.m_Aim.active = false;
    }

    void OnEnable()
    {
    }
    void OnDisable()
    {
    }
}
