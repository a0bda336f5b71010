/*
 * Dresses a character model for a chosen archer type. setArcher turns the whole hierarchy on or
 * off, and for a real archer hides the trophy, then picks hair, body and bow pieces and their
 * textures by indexing parallel name arrays with the type. setVictory and endVictory swap the
 * shown bow for the trophy and back.
 */
using UnityEngine;

public class CharacterSet : MonoBehaviour {
	
	public PlayMng.ARCHER_TYPE m_ArcherType;
	/// <summary>
	/// The three arrays are parallel and indexed by (int)m_ArcherType, so any type used must cast
	/// to 0..8; for example index 0 selects "KOREA HAIR", "KOREA" and "KOREA BOW".
	/// </summary>
	private string[] m_strHair = {"KOREA HAIR","ITALY HAIR","JAPAN HAIR","CHINA HAIR","RUSSIA HAIR","FRANCE HAIR","AMERICA HAIR","U_K HAIR","KOREA BOSS HAIR"};
	private string[] m_strBody = {"KOREA","ITALY","JAPAN","CHINA","RUSSIA","FRANCE","AMERICA","U_K", "KOREA BOSS"};
	private string[] m_strBow = {"KOREA BOW","ITALY BOW","JAPAN BOW","CHINA BOW","RUSSIA BOW","FRANCE BOW","AMERICA BOW","U_K BOW","KOREA BOSS BOW"};
	/// <summary>
	/// Bow object shown by the last setBowMesh call, which setVictory hides and endVictory shows
	/// again.
	/// </summary>
	private GameObject m_LastBow;
	
	void Awake () {
	}
	
	void Start () {
	
	}
		
	void Update () {
	}
	
	private void setHairMesh()
	{
		SkinnedMeshRenderer[] scmr = GetComponentsInChildren<SkinnedMeshRenderer>();
		// Every skinned renderer except the matching hair is switched off, including body and bow,
		// so setArcher must call this before setBodyMesh and setBowMesh turn those back on.
		foreach(SkinnedMeshRenderer scmr2 in scmr){
			if(scmr2.gameObject.name != m_strHair[(int)m_ArcherType]){
				scmr2.gameObject.active = false;
				continue;
			}
			else{
				scmr2.gameObject.active = true;
				scmr2.material.mainTexture = (Texture)Resources.Load("Character/Texture/"+m_strHair[(int)m_ArcherType]); //머리카락 texture
			}
		}
	}
	//몸의 전체적인 texture를 교체한다.
	private void setBodyMesh()
	{
		Transform tmBody = Util.findRecursive(transform,"BODY");

		tmBody.gameObject.active = true;
		SkinnedMeshRenderer scmr = tmBody.GetComponent<SkinnedMeshRenderer>();
		scmr.material.mainTexture = (Texture)Resources.Load("Character/Texture/"+m_strBody[(int)m_ArcherType]);
	}
	
	public void setBowMesh(string strAttachBow)
	{
		if(m_ArcherType == PlayMng.ARCHER_TYPE.NONE_ARCHER)
			return;

		if(m_LastBow)
			m_LastBow.active = false;
		
		Transform tmBow = Util.findRecursive(transform,strAttachBow);

		tmBow.gameObject.active = true;
		m_LastBow = tmBow.gameObject;
		
		// Only the child named "BOW" gets a type-specific texture; other attach points keep the
		// texture they already have.
		if(strAttachBow == "BOW")
		{
			SkinnedMeshRenderer scm = tmBow.GetComponent<SkinnedMeshRenderer>();
			scm.material.mainTexture = (Texture)Resources.Load("Item/Texture/"+m_strBow[(int)m_ArcherType]);
		}
	}
	
	public void setVictory()
	{
		Transform tmTrophy = Util.findRecursive(transform,"TROPHY");
		tmTrophy.gameObject.active = true;
		if(m_LastBow){
			m_LastBow.active = false;
		}			
	}
	
	public void endVictory()
	{
		Transform tmTrophy = Util.findRecursive(transform,"TROPHY");
		tmTrophy.gameObject.active = false;
		if(m_LastBow){
			m_LastBow.active = true;
		}
	}

	public void setArcher(PlayMng.ARCHER_TYPE type, string strAttachBow)
	{
		m_ArcherType = type;
		if(m_ArcherType == PlayMng.ARCHER_TYPE.NONE_ARCHER)
		{
			gameObject.SetActiveRecursively(false);
		}
		else
		{
			gameObject.SetActiveRecursively(true);
			Transform tmTrophy = Util.findRecursive(transform,"TROPHY");
			if(tmTrophy)
				tmTrophy.gameObject.active = false;
			setHairMesh();
			setBodyMesh();
			setBowMesh(strAttachBow);
		}
	}
}
