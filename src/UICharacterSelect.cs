/*
 * Lets the player pick one of eight archers. A tap on an archer button sets the archer type in
 * PlayMng from that button's index in m_Archer, and setSelectCharacter then moves the m_Select
 * marker onto the button and updates the bow's character and animation. Start picks the button
 * named "btnKorea" as the default and hides every clear mark. initial reads m_SelectButton, so it
 * must run after Start; it re-applies the selection and shows the clear marks from
 * PlayMng.m_ClearChar. The Start, Back and Shop buttons hand off to PlayMng and UIMng.
 */
using UnityEngine;

public class uiCharacterSelect : MonoBehaviour
{
	//---------------------------------------
	// Variable 
	//---------------------------------------
	public UIButton m_Back;
	public UIButton m_Start;

	public UIButton m_Select;
	/// <summary>
	/// Transform of the currently selected button; tap targets are compared against it so re-taps
	/// are ignored.
	/// </summary>
	private Transform m_SelectButton;
	
	public UIButton m_Shop;

	public UIButton[] m_Archer;

	//---------------------------------------
	// Start_End 
	//---------------------------------------
	// Use this for initialization
	void Start()
	{
		// The default selection is found by object name anywhere under this panel.
		m_SelectButton = Util.findRecursive(this.transform, "btnKorea");

		foreach (UIButton it in m_Archer)
		{
			it.AddInputDelegate(this.eventSelectArcher);
			
			// Clear marks start hidden; initial turns on the ones for cleared archers.
			Util.findRecursive(it.transform, "sbtnClearChar").gameObject.active = false;
		}

		m_Start.AddInputDelegate(this.eventStart);
		m_Back.AddInputDelegate(this.eventBack);
		m_Shop.AddInputDelegate(this.eventShop);
	}

	//---------------------------------------
	// Method
	//---------------------------------------
	public void initial()
	{
		// The matching button's index in m_Archer is used as the ARCHER_TYPE value, so array order
		// must match the enum; the loop assumes eight entries.
		for (int index = 0; index < 8; index++)
		{
			if (m_SelectButton.name == m_Archer[index].gameObject.name)
			{
				PlayMng.GetInstance.setMyArcher((PlayMng.ARCHER_TYPE)index);
				break;
			}
		}

		PlayMng.GetInstance.m_MyPlayer.SetActiveRecursively(true);

		setSelectCharacter(m_SelectButton);

		foreach (UIButton it in m_Archer)
		{
			it.RemoveInputDelegate(this.eventSelectArcher);
			it.AddInputDelegate(this.eventSelectArcher);
		}

		// Marks are only switched on here, so one shown earlier stays shown.
		for (int charIndex = 0; charIndex < 8; charIndex++)
		{
			if (PlayMng.GetInstance.m_ClearChar[charIndex])
			{
				Util.findRecursive(m_Archer[charIndex].transform, "sbtnClearChar").gameObject.active = true;
			}
		}
	}

	//---------------------------------------
	// Method
	//---------------------------------------
	private void setSelectCharacter(Transform parent)
	{
		m_SelectButton = parent;
		// Reads the archer type, so setMyArcher must be called before this.
		PlayMng.GetInstance.m_MyBow.setCharacter(PlayMng.GetInstance.getMyArcher() );
		PlayMng.GetInstance.m_MyBow.setSelectAni();

		// Reparenting makes the marker follow the button; its position is reset, then shifted by
		// (-0.5, 0.5, -0.2) along its own axes.
		m_Select.transform.parent = parent;
		m_Select.transform.localPosition = Vector3.zero;
		m_Select.transform.Translate(-0.5f, 0.5f, -0.2f);

		return;
	}

	private void eventSelectArcher(ref POINTER_INFO ptr)
	{
		// A tap on the button that is already selected does nothing.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && m_SelectButton != ptr.targetObj.transform)
		{
			for (int index = 0; index < 8; index++)
			{
				// targetObj is cast to UIButton and matched by reference against the array.
				if (m_Archer[index] == (UIButton)ptr.targetObj)
				{
					Debug.Log(PlayMng.GetInstance.getMyArcher().ToString());
					PlayMng.GetInstance.setMyArcher( (PlayMng.ARCHER_TYPE)index );
					setSelectCharacter(ptr.targetObj.transform);
					break;
				}
			}
		}
		return;
	}
	
	private void eventStart(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			PlayMng.GetInstance.startStage();
		}
		return;
	}
	
	private void eventBack(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			PlayMng.GetInstance.backMainMenu();
		}
		return;
	}


	private void eventShop(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Debug.Log("click shop");
			UIMng.GetInstance.showShop();
		}
		return;
	}

	private void OnEnable()
	{
	}
}
