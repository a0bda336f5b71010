/*
 * Maps a distance along the curve to a segment. The distance is wrapped into 0..Length, cumulative
 * segment lengths are walked until they reach it, and the remainder divided by that segment's
 * length becomes its local parameter. Init, called from Start, must run before any lookup because
 * it builds Segments and Length. OnDrawGizmos rebuilds both at its own precision each time gizmos
 * draw. GetCurvePoints samples the curve evenly by length, and Smooth rewrites each control
 * point's handles from its neighbours.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Curve through the ObvobexBezierTriple components found by GetComponentsInChildren, in hierarchy
/// order. A closed curve adds one more segment from the last point back to the first.
/// </summary>
public class ObvobexBezierCurve : MonoBehaviour 
{
	private ObvobexBezierTriple[] _points;
	private float _length=1;
	public float Length { get{ return _length; }}
	/// <summary>
	/// Init passes this to every segment as lengthPrecission; gizmo drawing uses 200 instead.
	/// </summary>
	public int Precision=50;
	public int GizmoSubdivision=20;
	public bool IsClosed=false;
	public bool autoSmooth = false;
	public bool inEditorClickModeOn = false;
	public Obvobex.BezierCurveSegment[] Segments;
	public Color curveColor = Color.white;
	public bool inEditorShowGizmos = true;
	public float TestValue=0;

	// Use this for initialization
	public void Init () {
		_length=0;
		_points=GetComponentsInChildren<ObvobexBezierTriple>();
		if(_points.Length<2) throw new System.Exception("Bezier curve must have two or more control points!");
			
		// A closed curve needs one segment per point, with the extra one filled after the loop; an
		// open curve has one fewer.
		Segments=new Obvobex.BezierCurveSegment[(IsClosed)?_points.Length:_points.Length-1];
		for(int i=0;i<_points.Length-1;i++) {
			Segments[i]=new Obvobex.BezierCurveSegment(_points[i],_points[i+1]);
			Segments[i].lengthPrecission=Precision;
			Segments[i].Recalculate();
			_length+=Segments[i].length;
		}
		if(IsClosed) {
			int ind=_points.Length-1;
			Segments[ind]=new Obvobex.BezierCurveSegment(_points[ind],_points[0]);
			Segments[ind].lengthPrecission=Precision;
			Segments[ind].Recalculate();
			_length+=Segments[ind].length;
		}
	}
	
	void Start () {
		Init();
	}
	
	/// <summary>
	/// Segment lengths 4 and 6 give a Length of 10. A dist of 13 wraps to 3 and falls in the first
	/// segment at 0.75; a dist of -2 wraps to 8 and falls in the second at (8-4)/6. The final
	/// return covers a distance left beyond the summed lengths by float rounding.
	/// </summary>
	public Vector3 GetInterpolatedPoint(float dist) {
		float tmp=0;
		float summ=0;
		while(dist>=Length) dist-=Length;
		while(dist<0) dist+=Length;
		for(int i=0;i<Segments.Length;i++) {
			tmp=summ;
			summ+=Segments[i].length;
			if(dist<=summ) {
				return Segments[i].GetInterpolatedPoint((dist-tmp)/Segments[i].length);
			}
		}
		return Segments[Segments.Length-1].GetInterpolatedPoint(1);
	}
	
	public void GetInterpolatedValues(float dist, out Vector3 pos,out Vector3 vel,out Vector3 acc) {
		float tmp=0;
		float summ=0;
		while(dist>=Length) dist-=Length;
		while(dist<0) dist+=Length;
		for(int i=0;i<Segments.Length;i++) {
			tmp=summ;
			summ+=Segments[i].length;
			if(dist<=summ) {
				Segments[i].GetInterpolatedValues((dist-tmp)/Segments[i].length,out pos,out vel,out acc);
				return;
			}
			
		}
		Segments[Segments.Length-1].GetInterpolatedValues(1,out pos,out vel,out acc);
	}

	public void GetInterpolatedValues(float dist, out Vector3 pos,out Vector3 vel) {
		float tmp=0;
		float summ=0;
		while(dist>=Length) dist-=Length;
		while(dist<0) dist+=Length;
		for(int i=0;i<Segments.Length;i++) {
			tmp=summ;
			summ+=Segments[i].length;
			if(dist<=summ) {
				Segments[i].GetInterpolatedValues((dist-tmp)/Segments[i].length,out pos,out vel);
				return;
			}
			
		}
		Segments[Segments.Length-1].GetInterpolatedValues(1,out pos,out vel);
	}
	
	void OnDrawGizmos() {
		if (!inEditorShowGizmos) return;
		_points=GetComponentsInChildren<ObvobexBezierTriple>();
		if(_points.Length<2) 
			return;//Not Enough points!
		
		if(autoSmooth)
			Smooth ();

		Segments=new Obvobex.BezierCurveSegment[(IsClosed)?_points.Length:_points.Length-1];
		_length=0;
		Gizmos.color = curveColor;
		for(int i=0;i<_points.Length-1;i++) {
			Segments[i]=new Obvobex.BezierCurveSegment(_points[i],_points[i+1]);
			Segments[i].lengthPrecission=200;
			Segments[i].Recalculate();
			_length+=Segments[i].length;
			Segments[i].DrawSegmentGizmo(GizmoSubdivision);
		}
		if(IsClosed) {
			int ind=_points.Length-1;
			Segments[ind]=new Obvobex.BezierCurveSegment(_points[ind],_points[0]);
			Segments[ind].lengthPrecission=200;
			Segments[ind].Recalculate();
			_length+=Segments[ind].length;
			Segments[ind].DrawSegmentGizmo(GizmoSubdivision);
		}
		Gizmos.color = Color.white;
		Vector3 p=Vector3.zero;
		Vector3 vel=Vector3.zero;
		// TestValue is a fraction of Length; the blue line marks the point there and its direction
		// of travel.
		GetInterpolatedValues(TestValue*Length, out p, out vel);
		Gizmos.color=Color.blue;
		Gizmos.DrawLine(p,p+vel.normalized*5);
		Gizmos.color=Color.white;
	}

	// Interpolates this curve by parts (Usually by length) and returns this points
	public Vector3[] GetCurvePoints() {
		List<Vector3> wayPointList = new List<Vector3>();
		
		// Init is rerun so sampling uses the current points and Precision. Three segments with
		// GizmoSubdivision 20 give 60 equal steps and 61 points.
		Init ();
		int countOfPoints = Segments.Length* GizmoSubdivision;
		float lengthOfSegments = Length/countOfPoints;

		for(int i=0;i<=countOfPoints;i++) {
			float lengthPosition = i*lengthOfSegments;
			wayPointList.Add(GetInterpolatedPoint(lengthPosition));
		}	
		if(!IsClosed) {//RND-correction: Lines are shifting a bit by Interpolation, and an end point lists miss.
			// The last sample sits at Length and can wrap to the start, so for an open curve it is
			// set to the last segment's end.
			wayPointList[wayPointList.Count-1]=Segments[Segments.Length-1].GetInterpolatedPoint(1);
		}

		return wayPointList.ToArray();
	}

	//Smooth control points behavior
	public void Smooth() {
		ObvobexBezierTriple[] allPoints = GetComponentsInChildren<ObvobexBezierTriple>();
		for (int i = 0; i<allPoints.Length; i++) {
			ObvobexBezierTriple mid = allPoints[i];
			ObvobexBezierTriple left;
			ObvobexBezierTriple right;
			// An endpoint of an open curve uses itself as the missing neighbour; a closed curve
			// wraps to the other end.
			if(i>0) {
				left = allPoints[i-1];
				if(i<allPoints.Length-1)
					right = allPoints[i+1];
				else if(IsClosed)
					right = allPoints[0];
				else right = allPoints[i];
			} else if(i<allPoints.Length-1) {
				right = allPoints[i+1];
				if(i>0)
					left = allPoints[i-1];
				else if(IsClosed)
					left = allPoints[allPoints.Length-1];
				else left = allPoints[i];
			} else {
				left = allPoints[i-1];
				right = allPoints[i+1];
			}
			Vector3 m_Left = Vector3.Lerp(mid.Pos, left.Pos, 1.0f/3.0f);
			Vector3 m_Right = Vector3.Lerp(mid.Pos, right.Pos, 1.0f/3.0f);
			// Smooth points keep both handles on one line through the two one-third points, each
			// at the mid point's distance to that one-third point. The handles are stored in the
			// point's local space.
			if(mid.isSmooth) {
				Vector3 vec = (m_Right-m_Left);
				Vector3 svec = mid.Pos -m_Left;
				Vector3 evec = mid.Pos -m_Right;
				mid.forwardPoint = mid.transform.worldToLocalMatrix.MultiplyPoint(mid.Pos + vec.normalized*(evec.magnitude));
				mid.backwardPoint = mid.transform.worldToLocalMatrix.MultiplyPoint(mid.Pos - vec.normalized*(svec.magnitude));
			}
			else{
				// Otherwise each handle lies one third of the way toward its neighbour.
				mid.BackwardPoint = Vector3.Lerp(mid.Pos, left.Pos, 1.0f/3.0f);
				mid.ForwardPoint = Vector3.Lerp(mid.Pos, right.Pos, 1.0f/3.0f);
			}
		}
	}
}
