/*
 * Evaluates one cubic Bezier span between two control-point components, reading the first's
 * forward handle and the second's backward handle in world space on every call. Position, velocity
 * and acceleration use the Bernstein form for t in 0..1. Recalculate and DrawSegmentGizmo both
 * walk equal steps of t, and length changes only when Recalculate runs.
 */
using UnityEngine;

namespace Obvobex
{
	/// <summary>
	/// A cubic Bezier segment from a to b through a's forward handle and b's backward handle.
	/// </summary>
	public class BezierCurveSegment
	{
		ObvobexBezierTriple m_A;
		ObvobexBezierTriple m_B;

		public int lengthPrecission = 50;
		public float length = 0;

		public BezierCurveSegment(ObvobexBezierTriple a, ObvobexBezierTriple b)
		{
			m_A = a;
			m_B = b;
		}

		/// <summary>
		/// Length as the sum of lengthPrecission straight steps along the curve.
		/// </summary>
		public void Recalculate()
		{
			// With lengthPrecission at 0 or below the loop never runs and length stays 0. Each
			// chord is shorter than its arc, so length comes out slightly low.
			length = 0;
			Vector3 last = GetInterpolatedPoint(0);
			for (int i = 1; i <= lengthPrecission; i++)
			{
				Vector3 next = GetInterpolatedPoint((float)i / lengthPrecission);
				length += Vector3.Distance(last, next);
				last = next;
			}
		}

		public Vector3 GetInterpolatedPoint(float t)
		{
			float u = 1 - t;
			return m_A.Pos * (u * u * u) + m_A.ForwardPoint * (3 * u * u * t) + m_B.BackwardPoint * (3 * u * t * t) + m_B.Pos * (t * t * t);
		}

		public void GetInterpolatedValues(float t, out Vector3 pos, out Vector3 vel)
		{
			Vector3 acc;
			GetInterpolatedValues(t, out pos, out vel, out acc);
		}

		public void GetInterpolatedValues(float t, out Vector3 pos, out Vector3 vel, out Vector3 acc)
		{
			float u = 1 - t;
			Vector3 p0 = m_A.Pos, p1 = m_A.ForwardPoint, p2 = m_B.BackwardPoint, p3 = m_B.Pos;
			pos = GetInterpolatedPoint(t);
			// This is the derivative in t, not per second: at t=0 it is 3(p1−p0).
			vel = (p1 - p0) * (3 * u * u) + (p2 - p1) * (6 * u * t) + (p3 - p2) * (3 * t * t);
			acc = (p2 - p1 * 2 + p0) * (6 * u) + (p3 - p2 * 2 + p1) * (6 * t);
		}

		public void DrawSegmentGizmo(int subdivision)
		{
			Vector3 last = GetInterpolatedPoint(0);
			for (int i = 1; i <= subdivision; i++)
			{
				Vector3 next = GetInterpolatedPoint((float)i / subdivision);
				Gizmos.DrawLine(last, next);
				last = next;
			}
		}
	}
}
