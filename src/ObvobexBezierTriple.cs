using UnityEngine;

/// <summary>
/// A control point of an ObvobexBezierCurve: its position and the two handles, kept in the
/// point's local space (forwardPoint, backwardPoint) and offered in world space.
/// </summary>
public class ObvobexBezierTriple : MonoBehaviour
{
	public Vector3 forwardPoint = Vector3.forward;
	public Vector3 backwardPoint = Vector3.back;
	public bool isSmooth = true;

	public Vector3 Pos
	{
		get { return transform.position; }
	}

	public Vector3 ForwardPoint
	{
		get { return transform.TransformPoint(forwardPoint); }
		set { forwardPoint = transform.InverseTransformPoint(value); }
	}

	public Vector3 BackwardPoint
	{
		get { return transform.TransformPoint(backwardPoint); }
		set { backwardPoint = transform.InverseTransformPoint(value); }
	}
}
