using UnityEngine;

/// <summary>
/// The biped root: whether its bones are drawn, in which colours, and the name prefixes of bone
/// parents that CsBipedBone draws from.
/// </summary>
public class CsBiped : MonoBehaviour
{
	public bool showBones = true;
	public Color colorBone = Color.white;
	public Color colorSelected = Color.red;
	public string[] boneNamePrefix = { "Bip" };
}
