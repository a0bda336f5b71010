/*
 * Wraps a single uint used as a set of bit flags; callers add, clear, test or replace bits by
 * mask, and the public field lets them read or store the raw mask directly.
 */
using System;

[System.Serializable]
public class CTBitFlag
{
	public uint m_dwBitFlag;		//비트 플래그 처리를 위한 변수
	
	public CTBitFlag()
	{
		m_dwBitFlag = 0;
	}
	
	public CTBitFlag(uint p_dwBitFlag)
	{
		m_dwBitFlag = p_dwBitFlag;
	}
	
	//-------------------------------------------
	// 비트 플래그를 반환하는 함수.
	//-------------------------------------------
	public uint Get()
	{
		return m_dwBitFlag;
	}
	
	//-------------------------------------------
	// 새 비트를 삽입한다.
	//-------------------------------------------
	public void InsertBit(uint p_dwBitFlag)
	{
		m_dwBitFlag |= p_dwBitFlag;
	}
	
	//-------------------------------------------
	// 비트를 삭제한다.
	//-------------------------------------------
	public void RemoveBit(uint p_dwBitFlag)
	{
		// Clears only the bits set in the mask: with 7 stored, RemoveBit(2) leaves 5.
		m_dwBitFlag &= ~p_dwBitFlag;
	}
	public void RemoveAllBit()
	{
		m_dwBitFlag = 0;
	}

	//-------------------------------------------
	// 비트 상태를 확인한다.
	//-------------------------------------------
	public bool IsBit(uint p_dwBitFlag)
	{
		// True when any bit of the mask is set, not only when all are: with 5 stored, IsBit(6) is
		// true.
		return ((m_dwBitFlag & p_dwBitFlag) != 0) ? true : false;
	}
	
	//-------------------------------------------
	// 새 비트로 세팅한다.
	//-------------------------------------------
	public void NewBit(uint p_dwBitFlag)
	{
		m_dwBitFlag = p_dwBitFlag;
	}
}
