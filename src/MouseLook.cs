/*
 * Turns the aiming transform each frame from a touch joystick or accelerometer tilt, adding a
 * breathing sway and running a wind model. startWind picks a random base direction and strength.
 * After that, updateWind varies them every m_WindChangeCycle seconds, caps the power by the bow
 * and shows it on the UI. startBreath enables the component and starts the sway, and endAim
 * disables it and resets rotation, wind power and breath.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour {
	
    public enum RotationAxes{MouseXAndY = 0 ,MouseX = 1 ,MouseY = 2}
    public RotationAxes axes = RotationAxes.MouseXAndY;
   
	public float m_RotationY = 0.0f;
	public float m_RotationX = 0.0f;
	
	public float sensitivityX = 15F;
    public float sensitivityY = 15F;
   
    public float minimumX = -360F;
    public float maximumX = 360F;
   
    public float minimumY = -60F;
    public float maximumY = 60F;
   
    public float tiltPositiveYAxis = 0.6f; 			// For the iPhone, modify these two values depending on
    public float tiltNegativeYAxis = 0.4f;			// how far the user has to tilt the iPhone back and forth.
	public float tiltXAxisMinimum = 0.1f;  			// Increase if you don't want the arrow to move so much when it is at rest.
       
	public GameObject rotateTouchPad;
   
	public bool m_WindEnable = true;
	public float m_WindChangeCycle = 3.34f;
	public float m_WindAngle = 0.1f;
	
	public Vector3 m_WindDir;  				// 풍향
	public float m_WindPower; 			// 풍력
	
	[HideInInspector]
	public Vector2 m_WindDirRange;		// 풍향
	
	private float m_WindPowerFirst;
	private float m_WindLastTime;
	private float m_WindAngleFirst;

	public bool m_BreathEnable = true;
	public float m_BreathPower = 0.01f;
	public float m_BreathChangeCycle = 2.0f; 		
	
	public Vector2 m_BreathNow;
	public float m_BreathPowerNow;
	private float m_BreathLastTime;
	private bool m_BreathStart;
	private float m_BreathAngle;
	
	void Start () {
		
        if (rigidbody)
		{
            rigidbody.freezeRotation = true;
		}
	}
	
	void OnEnable() {
		m_WindLastTime = Time.time + m_WindChangeCycle;
	}
	
    void Update () {
    	
    	// A paused game freezes aim, wind and breath together.
    	if(Time.timeScale == 0f)
    		return;
    	
    	Vector3 tiltValue = Vector3.zero;
    	
    	
    	if(GlobalValue.ms_Touch){
    		tiltValue = rotateTouchPad.GetComponent<cJoystick>().position;
    	}
    	else {
    		{
	            Vector3 tilt = Input.acceleration;
	            
	            // tilt.x drives vertical aim with a dead zone between tiltNegativeYAxis and
	            // tiltPositiveYAxis. With the defaults, |x| of 0.8 gives (0.8-0.6)/0.4 = 0.5, and
	            // |x| of 0.2 gives -(0.4-0.2)/0.4 = -0.5.
	            float tilt_abs_y = Mathf.Abs(tilt.x);
	            
	            if (tilt.z < 0.0f && tilt.x<0.0f) { // Only tilt when the phone is facing up
	                if (tilt_abs_y >= tiltPositiveYAxis) {
	                    tiltValue.y = (tilt_abs_y - tiltPositiveYAxis) / (1.0f-tiltPositiveYAxis);
	                }
	                else if(tilt_abs_y <= tiltNegativeYAxis) {
	                    tiltValue.y = -(tiltNegativeYAxis - tilt_abs_y) / tiltNegativeYAxis;
	                }
	            }
	            
	            if (Mathf.Abs(tilt.y) >= tiltXAxisMinimum) {
	                // For tilt.y of 0.55 and a minimum of 0.1 this gives -(0.45)/0.9 = -0.5.
	                tiltValue.x = -(tilt.y - tiltXAxisMinimum) / (1.0f-tiltXAxisMinimum);
	            }
            }
    	}
    	
    	if(m_WindEnable)
    		updateWind();
    		
    	if(m_BreathEnable)
    		updateBreath();
		
        if(axes == RotationAxes.MouseXAndY)
        {
        	if(m_BreathEnable)
        	{
				// The sway is added to the accumulated rotation every frame, so the aim follows
				// the running sum of the sine. Only y is ever given a nonzero value, so the sway
				// is vertical.
				m_RotationX += m_BreathNow.x;
				m_RotationY += m_BreathNow.y;
        	}

			m_RotationX += tiltValue.x * sensitivityX;
			m_RotationX = Mathf.Clamp(m_RotationX, minimumX, maximumX);
            
            m_RotationY += tiltValue.y * sensitivityY;
            m_RotationY = Mathf.Clamp (m_RotationY, minimumY, maximumY);
 			
              // Pitch is negated so that a positive m_RotationY turns the view upward.
              transform.localEulerAngles = new Vector3(  -m_RotationY,   m_RotationX, 0);
        }
        else if (axes == RotationAxes.MouseX)
        {
            // This mode rotates incrementally and has no clamp.
            transform.Rotate(0, tiltValue.x * sensitivityX, 0);
        }
        else {
            m_RotationY += tiltValue.y * sensitivityY;
            m_RotationY = Mathf.Clamp (m_RotationY, minimumY, maximumY);
            
            transform.localEulerAngles = new Vector3(-m_RotationY, transform.localEulerAngles.y, 0);
        }
    }
    
    public void endAim()
    {
    	this.enabled = false;
    	m_WindPower = 0.0f;
		m_BreathStart = false;
		m_BreathLastTime = 0.0f;
		m_RotationX = m_RotationY = 0.0f;
    	// Wind timing is left as it is, but Update stops running once the component is disabled.
    	transform.localRotation = Quaternion.identity;
    }
    
    public void startWind()
    {
		if(m_WindEnable)
		{
			m_WindAngleFirst = Random.Range(0.0f,1.0f);
			// 6.28 is about 2π, so the random 0..1 value is a fraction of a full turn.
			m_WindDir.x = Mathf.Cos(6.28f * m_WindAngleFirst);
			m_WindDir.y = Mathf.Sin(6.28f * m_WindAngleFirst);
			
			m_WindPowerFirst = Random.Range(2.0f,8.0f);
			// A base strength of 2..8 plus the difficulty offset, capped at 10; for example 7 + 4
			// gives 10.
			m_WindPowerFirst = Mathf.Min(10.0f, m_WindPowerFirst + LevelOfDifficulty.GetInstance.m_DFCWindPower);
			m_WindPower = m_WindPowerFirst;
			
			upDateBowAttribute();
			upDateWindUI();	
		}

    }
    
    void randomWind()
    {
    	// The spread is in turns: 0.15 lets the direction drift up to ±54° from the base
    	// direction.
    	float maxAngle = PlayMng.GetInstance.m_MyBow.m_AddWindAngle + m_WindAngle + LevelOfDifficulty.GetInstance.m_DFCWindAngle;
    	
    	float randAngle = Random.Range(-maxAngle,maxAngle);
    	
    	m_WindDir.x = Mathf.Cos(6.28f * (m_WindAngleFirst+randAngle));
		m_WindDir.y = Mathf.Sin(6.28f * (m_WindAngleFirst+randAngle));
		
		float randPower = Random.Range(-2.0f,2.0f);
		// Varies ±2 around the base with no floor, so a base of 2 can reach 0, which upDateWindUI
		// shows as no wind.
		m_WindPower = Mathf.Min(10.0f, m_WindPowerFirst + randPower);
		
		m_WindLastTime = Time.time + m_WindChangeCycle;

		upDateBowAttribute();
		upDateWindUI();	
	}
	
	private void upDateBowAttribute()
	{	
		// The bow's limit applies after the cap of 10.
		m_WindPower = Mathf.Min(PlayMng.GetInstance.m_MyBow.m_MaxWindPower, m_WindPower);
	}
	
	private void upDateWindUI()
	{
		if(m_WindPower < 0.01f)
		{
        	UIMng.GetInstance.m_scMainGame.m_WindDir.active = false;
        	UIMng.GetInstance.m_scWind.m_WindPower.Text = "0";
        	m_WindDir.x = m_WindDir.y = 0.0f;
		}
		else
		{			
        	UIMng.GetInstance.m_scMainGame.m_WindDir.active = true;
			
        	m_WindDir.Normalize();
        	
			float angle = Vector2.Angle(Vector2.up, m_WindDir.normalized); // (기준벡터) (대상벡터)

        	// Vector2.Angle is unsigned (0..180), so the sign is flipped for eastward wind; for
        	// example (1,0) gives -90 for the UI arrow.
        	if(m_WindDir.x > 0.0f)  	angle = (-1.0f) * angle;
        	
			UIMng.GetInstance.m_scWind.m_WindDir.transform.eulerAngles = new Vector3(0.0f, 0.0f, angle); // (x축, y축, z축)
			UIMng.GetInstance.m_scWind.m_WindPower.Text = string.Format("{0:0.#}",m_WindPower);
			
			// Scaled only after display, so a shown 5 is stored as 0.005. Each change restarts
			// from m_WindPowerFirst, so the scaling never compounds.
			m_WindPower *= 0.001f;
		}
	}
	private void updateWind()
    {
		// OnEnable sets the first change one cycle after the component is enabled.
		if(m_WindLastTime > 0.0f && Time.time > m_WindLastTime)
		{
			randomWind();	
		}
    }
    
    public void startBreath()
    {
    	this.enabled = true;
		m_BreathStart = true;
		
		m_BreathNow.x = m_BreathNow.y = 0.0f;
		// Sway amplitude is the base value plus the bow and difficulty additions.
		m_BreathPowerNow = m_BreathPower + PlayMng.GetInstance.m_MyBow.m_AddBreathPower + LevelOfDifficulty.GetInstance.m_DFCBreathPower;
		
		// About -π/2, so the sine starts near its lowest point, -m_BreathPowerNow.
		m_BreathAngle = -1.57f;
    }
    
    void setBreath()
    {
		// updateBreath recomputes y right after this, so the reset matters only for x and the next
		// schedule time.
		m_BreathNow.x = m_BreathNow.y = 0.0f;
		m_BreathLastTime = Time.time + m_BreathChangeCycle;
    }
    
    void updateBreath()
    {
    	if(m_BreathStart)
		{
	    	if(Time.time > m_BreathLastTime)
	    	{
	    		setBreath();
	    	}
	    	
	    	// With m_BreathChangeCycle at 2.0 the angle moves 2 radians per second, so one sine
	    	// period takes about 3.14 s.
	    	m_BreathAngle += Time.deltaTime * m_BreathChangeCycle;
	    	
	    	m_BreathNow.y = m_BreathPowerNow * Mathf.Sin(m_BreathAngle);
		}
    }
}
