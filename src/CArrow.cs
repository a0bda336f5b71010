/*
 * Drives one fired arrow: its flight toward the owning bow's aim point, hit detection and what
 * happens on impact. Once m_FireStartTime is positive, Update counts m_ExistTime, steering with
 * move() for the first 1.2 seconds and then flying straight at the aim point; LateUpdate linecasts
 * between the last two positions of the AttachPos child to catch hits. A hit through the linecast
 * or a trigger stops flight, plays sound and animation and freezes the rigidbody. setOwenr has to
 * be called before flight starts, since movement reads the owning bow.
 */
using UnityEngine;

public class CArrow : MonoBehaviour {

    [HideInInspector]
    public bool m_bCollision;
    [HideInInspector]
    public float m_FireStartTime = 0.0f;
    [HideInInspector]
    public float m_ExistTime = 0.0f;

    public AudioSource m_sndColl;
    private cBow m_cBow;
    [HideInInspector]
    public Vector3    m_StartPos;

    [HideInInspector]
    public Quaternion m_StartRotation;

    private Vector3  m_LastPos;
    private Vector3  m_NowPos;
    
    private Transform m_AttachDummy = null;

    // effect
    public string m_FireEffectName;
    public string m_HitEffectName;
    private float damping = 3.0f;


    public void setEffect(string fireEffect, string hitEffect)
    {
        m_FireEffectName = fireEffect;
        m_HitEffectName = hitEffect;
    }

    public void fireArrow()
    {
        EffectMng.GetInstance.emitEffect(m_FireEffectName, m_AttachDummy);
    }

	// Use this for initialization
	void Start () {
        m_AttachDummy = Util.findRecursive(transform, "AttachPos");
        m_NowPos = m_AttachDummy.transform.position;

        m_sndColl.volume = GlobalValue.ms_SFXVolume;
	}

    void FixedUpdate()
    {
    }
    void LateUpdate()
    {
        m_LastPos = m_NowPos;
        m_NowPos = m_AttachDummy.transform.position;

        if (m_bCollision == false)
          arrowRayCast();
    }
	// Update is called once per frame
	void Update () 
	{
       if (m_FireStartTime > 0.0f)
       {
           m_ExistTime += Time.deltaTime; 
           // After 3.3 seconds the bow's state is checked once (m_FireStartTime is zeroed so this
           // branch stops running), and an arrow that hit nothing is destroyed together with its
           // whole root object.
           if (m_ExistTime > 3.3f )
           {
                PlayMng.GetInstance.checkState(m_cBow);

                m_FireStartTime = 0.0f;
                
                if(m_bCollision == false)
                    Destroy(transform.root.gameObject);
           }
           else
           {
                if (m_bCollision == false)
                {

                    if (m_ExistTime < 1.2f)
                    {
                        move();
                    }
                    else
                    {
                        transform.LookAt(m_cBow.m_vAim);
                        Vector3 Direction = m_cBow.m_vAim - transform.position;
                        Direction.Normalize();
                        transform.position = transform.position + Direction * Time.deltaTime * m_cBow.m_FireStrength;
                    }
                }
                
           }
       }
    }
    
    // method
    void move()
    {
        Vector3 target = m_cBow.m_vAim;

        // Example: with deltaTime 0.02 and m_FireStrength 50 the arrow moves 1 unit forward, and
        // the Slerp factor 0.02 * 3 = 0.06 turns it 6% of the way toward the aim each frame,
        // giving a curved path.
        transform.Translate(Vector3.forward * Time.deltaTime * m_cBow.m_FireStrength);

        Quaternion rotation = Quaternion.LookRotation(target - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
    }



    private bool arrowRayCast()
    {
        RaycastHit hit;
        // Only bit 8 is set (value 256), so only colliders on layer 8 are tested.
        int layerMask = 1 << 8;
        if (Physics.Linecast(m_LastPos, m_NowPos, out hit, layerMask))
        {
            setHitTarget(hit);
            return true;
        }
        return false;
    }

    private void setHitTarget(RaycastHit hit)
    {
        Debug.Log("Arrow Hit : " + hit.transform.name + "    Arrow Time : " + m_ExistTime);
        Debug.Log("m_vAim : " + m_cBow.m_vAim + "    hit.point : " + hit.point);

        m_bCollision = true;
        // The aim point is moved to the actual hit point, so code that reads m_vAim afterwards
        // sees where the arrow landed.
        m_cBow.m_vAim = hit.point;

        hit.transform.parent.GetComponent<cTarget>().setHitTarget(this.gameObject, hit.transform.gameObject);
        
        EffectMng.GetInstance.emitEffect(m_HitEffectName, this.gameObject.transform.position);
        m_sndColl.Play();
        GetComponent<Animation>().Play("Hit");

        if (m_cBow.m_MyPlayer && GlobalValue.ms_Vibration == true)
            Handheld.Vibrate();

        if (hit.transform.tag.Contains("TARGET"))
        {
            transform.root.parent = hit.transform;
			// Parenting the arrow's root to the target makes it move with the target; the arrow is
			// placed 0.65 units back along its forward direction from the hit point.
			transform.position = m_cBow.m_vAim - transform.forward * 0.65f;
        }

        rigidbody.freezeRotation = false;
        rigidbody.velocity = Vector3.zero;
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
        rigidbody.Sleep();
    }
    void OnTriggerEnter(Collider coll)
    {
        if (m_bCollision == true)
            return;
        

        Debug.Log("cArrow Trigger : " + coll.transform.name);
        // Touching another ARROW-tagged collider still plays the hit feedback but leaves
        // m_bCollision false, so flight and the linecast continue; unlike setHitTarget, this path
        // vibrates whichever player owns the arrow.
        if (coll.transform.tag.Contains("ARROW"))
            m_bCollision = false;
        else
            m_bCollision = true;
        m_sndColl.Play();
        GetComponent<Animation>().Play("Hit");

        if (GlobalValue.ms_Vibration == true)
            Handheld.Vibrate();

        if (coll.transform.tag.Contains("TARGET"))
        {
            transform.root.parent = coll.transform;
        }

        rigidbody.freezeRotation = false;
        rigidbody.velocity = Vector3.zero;
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
        rigidbody.Sleep();

        // Disabling the collider stops any further trigger calls for this arrow.
        collider.enabled = false;
    }

    public void setOwenr(bool mine)
    {
        if (mine)
        {
            m_cBow = GameObject.FindGameObjectWithTag("PLAYER").GetComponentInChildren<cBow>();
        }
        else
        {
            m_cBow = GameObject.FindGameObjectWithTag("OTHERPLAYER").GetComponentInChildren<cBow>();
        }
    }
}
