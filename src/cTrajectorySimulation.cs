using UnityEngine;


public class cTrajectorySimulation : MonoBehaviour {

	public LineRenderer sightLine;
	public cBow playerFire;
	public int segmentCount = 50;
	public float segmentScale = 1;
	/// <summary>
	/// The hit object.
	/// </summary>
	Collider _hitObject;
	private float m_Power = 1000f;
	
	public bool m_Flip;

	private GUIText m_uiLandDistance;
	public bool m_Render;



	public Collider hitObject {
		get {
			return _hitObject;
		}
	}
	// Use this for initialization
	void Start () {
		m_uiLandDistance = GameObject.Find("ArrowDistance").guiText;
		playerFire = GameObject.Find("Player").GetComponentInChildren<cBow>();
	}
	
	/// <summary>
	/// Time.deltaTime here returns the fixed step, so with a 0.02 step the launch speed is 1000 *
	/// 0.02 = 20.
	/// </summary>
	void FixedUpdate () {
		// set up for simulation
		simulatePath();
	}
	
	void simulatePath() {
		
		
		
		Vector3[] segments = new Vector3[segmentCount];
		// World Position
		segments[0] = transform.position; // absolute		
		
		// velocity
		Vector3 segVelocity = transform.forward * m_Power * Time.deltaTime;
		
		// Cleared each step so hitObject stays null when the arc hits nothing.
		_hitObject = null;
		
		// loop for calculate position
		for (int i = 1; i < segmentCount; i++) {
			// time it takes to travel segment of path
			float segTime = (segVelocity.sqrMagnitude != 0) ? segmentScale/segVelocity.magnitude : 0;
			
			// add velocity from gravity for next segment travel
			segVelocity = segVelocity + Physics.gravity * segTime;
			
			// check to see if we're going to hit a physics object
			RaycastHit hit;
			// The ray length equals the distance one segment covers (speed * segTime =
			// segmentScale), so it spans exactly the next segment.
			if (Physics.Raycast(segments[i - 1], segVelocity, out hit, segmentScale)) {
				//save hit object
				_hitObject = hit.collider;
				
				// set next position to position of impact
				segments[i] = segments[i - 1] + segVelocity.normalized * hit.distance;
				
				// correct ending velocity, since we didn't actually travel an entire segment
				segVelocity = segVelocity - Physics.gravity * (segmentScale - hit.distance) / segVelocity.magnitude;
				
				// flip it forward in case it should bounce back instead
				if( m_Flip )
				{
					segVelocity = Vector3.Reflect(segVelocity, hit.normal);			
				}
				
				// 요기 요거는 테그로 확인하겠다
				if(hit.transform.tag=="PLANE")
				{
					// This is a 3D distance from the bow, so a height difference adds to it.
					float dist = Vector3.Distance(playerFire.transform.position, hit.point);
				
					m_uiLandDistance.text = "Land Dist : " + dist.ToString();
				}
				
			}
			else {
				// st position to end of current segment
				segments[i] = segments[i - 1] + segVelocity * segTime;
			}
		}
		
		
		// With rendering off the path is still simulated, and hitObject and the label still
		// update.
		if( m_Render == true )
		{
			// The arc fades from opaque red at the bow to fully transparent at its end.
			Color c1 = Color.red;
			Color c2 = c1;
			c1.a = 1.0f;
			c2.a = 0.0f;
			
			sightLine.SetColors(c1, c2);
			sightLine.SetVertexCount(segmentCount);
			
			for (int i = 0; i < segmentCount; i++) {
				sightLine.SetPosition(i, segments[i]);
			}
		}
	}
}
