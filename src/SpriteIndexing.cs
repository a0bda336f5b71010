/*
 * Shows one cell of a sprite-sheet texture. It sets the material's main-texture scale to one cell
 * and its offset to the cell picked by m_Index, and redoes this whenever m_Index changes.
 */
using UnityEngine;

public class SpriteIndexing : MonoBehaviour {
	
	Vector2 _size;
	Renderer _myRenderer;
	
	public int _uvTieX = 1;  
	public int _uvTieY = 1;
	public int m_Index = 1;
	/// <summary>
	/// -1 matches no index, so the first Update always applies the offset.
	/// </summary>
	int _lastIndex = - 1;
	
	void Start () 
	{
		_size = new Vector2(1.0f / _uvTieX , 1.0f / _uvTieY);
		_myRenderer = GetComponent<Renderer>();
	
		if( _myRenderer == null )
		{
			enabled = false;
			return;
		}
		
		_myRenderer.material.SetTextureScale( "_MainTex", _size );
	}
	
	void Update () 
	{
		int index = m_Index;
		if(index != _lastIndex)
		{
			// Cells are counted row by row: with 4 columns and 2 rows, index 5 gives u 1, v 1 and
			// offset (0.25, 0.5).
			int u = index % _uvTieX;
			int v = index / _uvTieX;
			Vector2 offset = new Vector2(u * _size.x, v * _size.y);
			// With an odd row count the V offset is flipped from the top; for 3 rows, index 0 gives
			// offset (0,2/3).
			if(_uvTieY%2 == 1)
			{
				offset = new Vector2(u * _size.x, 1f - _size.y-(v * _size.y));
			}
	 
			_myRenderer.material.SetTextureOffset("_MainTex", offset);
			_myRenderer.material.SetTextureScale("_MainTex", _size);
			
			_lastIndex = index;
		}
	}
}
