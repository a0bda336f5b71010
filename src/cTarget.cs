/*
 * Scores an arrow hit by an object name: names "1_POINT" to "10_POINT" give that many points and
 * any other name gives 0. The score goes to PlayMng.setScore with true for arrows tagged ARROW_MY
 * and false otherwise. setHitTarget scores from an arrow and the hit child, with sound, a world
 * effect at the arrow and a UI score effect. OnTriggerEnter scores by this object's own name with
 * a positioned UI effect, and OnCollisionEnter only logs. The static ms_bHited lets only the first
 * trigger or collision across all targets through, and nothing here clears it.
 */
using UnityEngine;
using System.Collections;

public class cTarget : MonoBehaviour {
	
	/// <summary>
	/// Shared by every cTarget instance; each of the three hit paths adds one.
	/// </summary>
	private static int m_CollisionCount ;
	/// <summary>
	/// setHitTarget neither checks nor sets this flag, so external calls still score after a
	/// trigger or collision has set it.
	/// </summary>
	public static bool ms_bHited = false ;

	/// <summary>
	/// In setHitTarget, m_snd0_4 serves rings 1 to 4, rings 6 to 10 have their own sound, and
	/// m_snd9_10 plays alongside it for 9 and 10. Ring 5 and unmatched names are silent.
	/// </summary>
	public AudioSource	m_snd0_4 ;
	public AudioSource	m_snd6 ;
	public AudioSource	m_snd7 ;
	public AudioSource	m_snd8 ;
	public AudioSource	m_snd9 ;
	public AudioSource	m_snd10 ;
	public AudioSource	m_snd9_10 ;
	
	/// <summary>
	/// Filled in Start from this object and its active children, replacing any value assigned in
	/// the Inspector.
	/// </summary>
	public Collider[] 	m_Collider ;
	
	// Use this for initialization
	void Start () {
		m_Collider = GetComponentsInChildren<Collider>() ;

	}

	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// HitObj.name picks the ring and arrowObj's tag picks the side; arrowPos is read once and used
	/// for the world effect.
	/// </summary>
	public void setHitTarget( GameObject arrowObj , GameObject HitObj ){
		Vector3 arrowPos = arrowObj.transform.position ;

		// Rings 1 to 3 share eff_HIT_1_3, 4 to 7 share eff_HIT_4_7 and 8 to 10 share eff_HIT_8_10;
		// the UI effect takes no position in this method.
		if( "1_POINT" == HitObj.name ){
			if( "ARROW_MY" == arrowObj.transform.tag)
				PlayMng.GetInstance.setScore(true , 1) ;
			else
				PlayMng.GetInstance.setScore(false , 1) ;
            m_snd0_4.Play();
			EffectMng.GetInstance.emitEffect("eff_HIT_1_3" , arrowPos) ;
			EffectMng.GetInstance.emitUIEffect("SCORE_1" ) ;
			Debug.Log("TARGET01") ;
		}
		else if( "2_POINT" == HitObj.name ){
			if( "ARROW_MY" == arrowObj.transform.tag)
				PlayMng.GetInstance.setScore(true , 2) ;
			else
				PlayMng.GetInstance.setScore(false , 2) ;
            m_snd0_4.Play();
			EffectMng.GetInstance.emitEffect("eff_HIT_1_3" , arrowPos) ;
			EffectMng.GetInstance.emitUIEffect("SCORE_2" ) ;
			Debug.Log("TARGET02") ;
		}
		else if( "3_POINT" == HitObj.name ){
			if( "ARROW_MY" == arrowObj.transform.tag)
				PlayMng.GetInstance.setScore(true , 3) ;
			else
				PlayMng.GetInstance.setScore(false , 3) ;
            m_snd0_4.Play();
			EffectMng.GetInstance.emitEffect("eff_HIT_1_3" , arrowPos) ;
			EffectMng.GetInstance.emitUIEffect("SCORE_3" ) ;
			Debug.Log("TARGET03") ;
		}
		else if( "4_POINT" == HitObj.name ){
			if( "ARROW_MY" == arrowObj.transform.tag)
				PlayMng.GetInstance.setScore(true , 4) ;
			else
				PlayMng.GetInstance.setScore(false , 4) ;
            m_snd0_4.Play();
			EffectMng.GetInstance.emitEffect("eff_HIT_4_7" , arrowPos) ;
			EffectMng.GetInstance.emitUIEffect("SCORE_4" ) ;
			Debug.Log("TARGET04") ;
		}
		else if( "5_POINT" == HitObj.name ){
			if( "ARROW_MY" == arrowObj.transform.tag)
				PlayMng.GetInstance.setScore(true , 5) ;
			else
				PlayMng.GetInstance.setScore(false , 5) ;
			EffectMng.GetInstance.emitEffect("eff_HIT_4_7" , arrowPos) ;
			EffectMng.GetInstance.emitUIEffect("SCORE_5" ) ;
			Debug.Log("TARGET05") ;
		}
		else if( "6_POINT" == HitObj.name ){
			if( "ARROW_MY" == arrowObj.transform.tag)
				PlayMng.GetInstance.setScore(true , 6) ;
			else
				PlayMng.GetInstance.setScore(false , 6) ;
			m_snd6.Play();
			EffectMng.GetInstance.emitEffect("eff_HIT_4_7" , arrowPos) ;
			EffectMng.GetInstance.emitUIEffect("SCORE_6" ) ;
			Debug.Log("TARGET06") ;
		}
		else if( "7_POINT" == HitObj.name ){
			if( "ARROW_MY" == arrowObj.transform.tag)
				PlayMng.GetInstance.setScore(true , 7) ;
			else
				PlayMng.GetInstance.setScore(false , 7) ;
			m_snd7.Play();
			EffectMng.GetInstance.emitEffect("eff_HIT_4_7" , arrowPos) ;
			EffectMng.GetInstance.emitUIEffect("SCORE_7" ) ;
			Debug.Log("TARGET07") ;
		}
		else if( "8_POINT" == HitObj.name ){
			if( "ARROW_MY" == arrowObj.transform.tag)
				PlayMng.GetInstance.setScore(true , 8) ;
			else
				PlayMng.GetInstance.setScore(false , 8) ;
			m_snd8.Play();
			EffectMng.GetInstance.emitEffect("eff_HIT_8_10" , arrowPos) ;
			EffectMng.GetInstance.emitUIEffect("SCORE_8" ) ;
			Debug.Log("TARGET08") ;
		}
		else if( "9_POINT" == HitObj.name ){
			if( "ARROW_MY" == arrowObj.transform.tag)
				PlayMng.GetInstance.setScore(true , 9) ;
			else
				PlayMng.GetInstance.setScore(false , 9) ;
			m_snd9.Play();
			m_snd9_10.Play();
			EffectMng.GetInstance.emitEffect("eff_HIT_8_10" , arrowPos) ;
			EffectMng.GetInstance.emitUIEffect("SCORE_9" ) ;
			Debug.Log("TARGET09") ;
		}
		else if( "10_POINT" == HitObj.name ){
			if( "ARROW_MY" == arrowObj.transform.tag)
				PlayMng.GetInstance.setScore(true , 10) ;
			else
				PlayMng.GetInstance.setScore(false , 10) ;
			m_snd10.Play();
			m_snd9_10.Play();
			EffectMng.GetInstance.emitEffect("eff_HIT_8_10" , arrowPos) ;
			EffectMng.GetInstance.emitUIEffect("SCORE_10" ) ;
			Debug.Log("TARGET10") ;
		}
		else
		{
			// Any name outside 1_POINT to 10_POINT lands here: eff_HIT_0, SCORE_0 and a score of
			// 0, with no sound.
			EffectMng.GetInstance.emitEffect("eff_HIT_0" ,arrowPos) ;
			EffectMng.GetInstance.emitUIEffect("SCORE_0" ) ;
			if( "ARROW_MY" == arrowObj.transform.tag)
				PlayMng.GetInstance.setScore(true , 0) ;
			else
				PlayMng.GetInstance.setScore(false , 0) ;
		}
		// Counted on every call, scored or not.
		m_CollisionCount++ ;
	}
	
	void OnTriggerEnter(Collider coll) {
		// Only the first trigger or collision on any target gets past this check, because the flag
		// is static and is set before scoring.
		if( ms_bHited )
			return ;
		ms_bHited = true ;
		Debug.Log("cTarget Trigger : " + coll.transform.name) ;
		
		// The UI score effect is placed offset from the entering collider's position, e.g. (0, 1,
		// 10) becomes (0, 1.2, 9.5).
		Vector3 pos = coll.transform.position ;
		pos.z -=0.5f ;
		pos.y +=0.2f ;
		
		// Unlike setHitTarget, this uses this object's own name and emits no world effect. It
		// plays sound only for rings 1 to 4 and 9 to 10.
		if( "1_POINT" == gameObject.name ){
			if( "ARROW_MY" == coll.transform.tag)
				PlayMng.GetInstance.setScore(true , 1) ;
			else
				PlayMng.GetInstance.setScore(false , 1) ;
			m_snd0_4.Play();
			EffectMng.GetInstance.emitUIEffect("SCORE_1" , pos) ;
			Debug.Log("TARGET01") ;
		}
		else if( "2_POINT" == gameObject.name ){
			if( "ARROW_MY" == coll.transform.tag)
				PlayMng.GetInstance.setScore(true , 2) ;
			else
				PlayMng.GetInstance.setScore(false , 2) ;
			m_snd0_4.Play();
			EffectMng.GetInstance.emitUIEffect("SCORE_2" , pos) ;
			Debug.Log("TARGET02") ;
		}
		else if( "3_POINT" == gameObject.name ){
			if( "ARROW_MY" == coll.transform.tag)
				PlayMng.GetInstance.setScore(true , 3) ;
			else
				PlayMng.GetInstance.setScore(false , 3) ;
			m_snd0_4.Play();
			EffectMng.GetInstance.emitUIEffect("SCORE_3" , pos) ;
			Debug.Log("TARGET03") ;
		}
		else if( "4_POINT" == gameObject.name ){
			if( "ARROW_MY" == coll.transform.tag)
				PlayMng.GetInstance.setScore(true , 4) ;
			else
				PlayMng.GetInstance.setScore(false , 4) ;
			m_snd0_4.Play();
			EffectMng.GetInstance.emitUIEffect("SCORE_4" , pos) ;
			Debug.Log("TARGET04") ;
		}
		else if( "5_POINT" == gameObject.name ){
			if( "ARROW_MY" == coll.transform.tag)
				PlayMng.GetInstance.setScore(true , 5) ;
			else
				PlayMng.GetInstance.setScore(false , 5) ;
			EffectMng.GetInstance.emitUIEffect("SCORE_5" , pos) ;
			Debug.Log("TARGET05") ;
		}
		else if( "6_POINT" == gameObject.name ){
			if( "ARROW_MY" == coll.transform.tag)
				PlayMng.GetInstance.setScore(true , 6) ;
			else
				PlayMng.GetInstance.setScore(false , 6) ;
			EffectMng.GetInstance.emitUIEffect("SCORE_6" , pos) ;
			Debug.Log("TARGET06") ;
		}
		else if( "7_POINT" == gameObject.name ){
			if( "ARROW_MY" == coll.transform.tag)
				PlayMng.GetInstance.setScore(true , 7) ;
			else
				PlayMng.GetInstance.setScore(false , 7) ;
			EffectMng.GetInstance.emitUIEffect("SCORE_7" , pos) ;
			Debug.Log("TARGET07") ;
		}
		else if( "8_POINT" == gameObject.name ){
			if( "ARROW_MY" == coll.transform.tag)
				PlayMng.GetInstance.setScore(true , 8) ;
			else
				PlayMng.GetInstance.setScore(false , 8) ;
			EffectMng.GetInstance.emitUIEffect("SCORE_8" , pos) ;
			Debug.Log("TARGET08") ;
		}
		else if( "9_POINT" == gameObject.name ){
			if( "ARROW_MY" == coll.transform.tag)
				PlayMng.GetInstance.setScore(true , 9) ;
			else
				PlayMng.GetInstance.setScore(false , 9) ;
			m_snd9_10.Play();
			EffectMng.GetInstance.emitUIEffect("SCORE_9" , pos) ;
			Debug.Log("TARGET09") ;
		}
		else if( "10_POINT" == gameObject.name ){
			if( "ARROW_MY" == coll.transform.tag)
				PlayMng.GetInstance.setScore(true , 10) ;
			else
				PlayMng.GetInstance.setScore(false , 10) ;
			m_snd9_10.Play();
			EffectMng.GetInstance.emitUIEffect("SCORE_10" , pos) ;
			Debug.Log("TARGET10") ;
		}
		else
		{
			EffectMng.GetInstance.emitUIEffect("SCORE_0" , pos) ;
			if( "ARROW_MY" == coll.transform.tag)
				PlayMng.GetInstance.setScore(true , 0) ;
			else
				PlayMng.GetInstance.setScore(false , 0) ;
		}
		m_CollisionCount++ ;
	}
	
	void OnCollisionEnter(Collision coll) {
		if( ms_bHited )
			return ;
		ms_bHited = true ;
		
		
		Debug.Log("cTarget collision : " + coll.transform.name) ;
		// Each contact normal is drawn as a white debug ray starting at the contact point, visible
		// in the Scene view.
		foreach (ContactPoint contact in coll.contacts)
		{
			Debug.DrawRay(contact.point, contact.normal, Color.white);
		}
		
		// Tags TARGET01 to TARGET05 are only logged; this path awards no score.
		if( "TARGET01" == tag )
		{
			Debug.Log("TARGET01") ;
		}
		else if( "TARGET02" == tag )
		{
			Debug.Log("TARGET02") ;
		}
		else if( "TARGET03" == tag )
		{
			Debug.Log("TARGET03") ;
		}
		else if( "TARGET04" == tag )
		{
			Debug.Log("TARGET04") ;
		}
		else if( "TARGET05" == tag )
		{
			Debug.Log("TARGET05") ;
		}

		m_CollisionCount++ ;
		
		waitFixedUpdate();
	}
	
	/// <summary>
	/// A coroutine that yields until the next fixed (physics) update.
	/// </summary>
	IEnumerator waitFixedUpdate() {
        yield return new WaitForFixedUpdate();
	}
}
