using UnityEngine;

/// <summary>
/// Holds a path as a list of way points, which CurvedWall takes before any curve.
/// </summary>
public class ObvobexBezierController : MonoBehaviour
{
	public Vector3[] wayPoints;
}
