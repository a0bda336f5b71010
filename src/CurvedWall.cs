/*
 * Builds a wall mesh along a curve. Each curve point is dropped onto one collider layer by a
 * downward ray, and each pair of consecutive points becomes a quad between the ground hit and a
 * raised top edge. Points come from a sibling ObvobexBezierController or ObvobexBezierCurve. Awake
 * builds the mesh only when the wall has no usable MeshFilter. After filling the mesh, CreateWall
 * reverses the normals and WallFinalize marks the wall static and may add a second UV set.
 */
using UnityEngine;

public class CurvedWall : MonoBehaviour {

	public GameObject wall;
	/// <summary>
	/// Layer index, not a mask: RayCast shifts 1 by it, so only colliders on this one layer are
	/// hit.
	/// </summary>
	public int raycastLayer;
	public Material wallMaterial;
	public float varianse;
	public bool flipNormals;
	public bool generateUv2 = true; 
	
	//Advanced Options
	public float wallHeight = 6f;
	public float wallUnderWidth = 12f;
	public float wallGlide = 1f;
	public float wallStartGlide = 1f;
	public float scaleU = 1f;
	public float scaleV = 1f;
	public float yShift = .1f;
	
	//Internal
	private Vector3 upShift = Vector3.up*100f; 
	protected Vector3[] wayPoints;
	protected Transform marker;
	protected Transform markerLeft;
	protected Transform markerRight;
	protected Quaternion currentRotation;
	
	void Awake () {
		MeshFilter existFilter =  wall.GetComponent<MeshFilter>();
		// The renderer is removed with the empty filter because CreateWall returns early while the
		// wall still has a renderer.
		if(existFilter==null) 
			CreateWall();
		else if(existFilter.mesh==null) { //Why does this happen in the editor? Hack Solution!
			DestroyImmediate(wall.GetComponent<MeshRenderer>());
			DestroyImmediate(existFilter);
			CreateWall ();
		}
	}
	
	/// <summary>
	/// Prefers the controller's points; with neither component present, wayPoints keeps its
	/// previous value.
	/// </summary>
	public void InitFromEditor() {
		ObvobexBezierController controller = gameObject.GetComponent<ObvobexBezierController>();
		if(controller) {
			wayPoints = controller.wayPoints;
		} else {
			ObvobexBezierCurve curve = gameObject.GetComponent<ObvobexBezierCurve>();
			if(curve) 
				wayPoints = curve.GetCurvePoints();	
		}
	}
	
	public void CreateWall () {
		if(wall==null)	return;
		if(wall.renderer) return;
		InitFromEditor();
		if(wayPoints==null || wayPoints.Length<2) {
			Debug.Log("No Way points!"); return;	
		}
		
		MeshFilter wallMesh = wall.AddComponent<MeshFilter>();
		MeshRenderer meshRenderer = wall.AddComponent<MeshRenderer>();
		Mesh mesh = new Mesh();
		
		int segments = wayPoints.Length;
		int numTriangles = ((segments-1)*6);
		
		Color[] colors = new Color[numTriangles];
		for(int i = 0; i < numTriangles; i++)
			colors[i] = Color.white;
			
		mesh.vertices = new Vector3[numTriangles];
		mesh.triangles = new int[numTriangles*2];
		mesh.tangents = new Vector4[mesh.vertices.Length];
		Vector4[] tangents = new Vector4[mesh.tangents.Length];
		
		int[] triangles = new int[mesh.triangles.Length];
		
		Vector3[] vertices = new Vector3[numTriangles];
		mesh.uv = new Vector2[numTriangles];
		Vector2[] uvs = new Vector2[numTriangles];
		
		if(marker==null) {
			marker = new GameObject("Road Points Marker").transform;
			marker.parent = wall.transform;
			marker.position = wayPoints[0];
		}

		int i1 = 0;
		int i2 = 0;
		float vUVcounter = 0;
		float yLast = wallStartGlide;
		float yCurrent = yLast;
		
		// Marks where the top edge starts descending, leaving
		// (wallHeight-wallStartGlide)/wallGlide steps to come down. With 21 points, height 6,
		// start 1 and glide 1, downIndex is 15. Heights then rise 2 to 6, hold at 6, and drop
		// 5,4,3,2,1,0 over the last six points.
		int downIndex = segments-1-(int)((wallHeight-wallStartGlide)/wallGlide);  //calc curve start
		Debug.Log("Down Index:"+downIndex);
		
		for(int i = 0; i<segments-1; i++) {
				marker.position = wayPoints[i];
				// For each gap the four vertices are the raised top at point i, the ground at i,
				// the ground at i+1 and the raised top at i+1. U advances by scaleV per gap, and V
				// is scaleU on top and 0 at the ground.
				vertices[i1] = RayCast(marker); 				//Hit the left corner of road
				vertices[i1].y += yCurrent; 
				uvs[i1++] = new Vector2(vUVcounter , scaleU);
				
				vertices[i1] = RayCast(marker);		//Hit the left edge
				uvs[i1++] = new Vector2(vUVcounter, 0);

				marker.position = wayPoints[i+1];

				if(i+1<downIndex) {
					yLast+=wallGlide;
					if(yLast>wallHeight) 
						yLast = wallHeight;
				} else 
					yLast-=wallGlide;
				yCurrent = variant(yLast);
				
				vertices[i1] = RayCast(marker);//Right edge of the road
				uvs[i1++] = new Vector2(vUVcounter+scaleV, 0);
				
				vertices[i1] = RayCast(marker);		//Right edge of the road
				vertices[i1].y += yCurrent;
				uvs[i1++] =  new Vector2(vUVcounter+scaleV, scaleU);
				
				vUVcounter+=scaleV;
				
				// Both triangles share vertices i1-4 and i1-2, so the second tangent call
				// overwrites the first for those two.
				if(flipNormals) {
					triangles[i2++] = (i1-4);
					triangles[i2++] = (i1-2);
					triangles[i2++] = (i1-3);
					
					triangles[i2++] = (i1-2);
					triangles[i2++] = (i1-4);
					triangles[i2++] = (i1-1);
					
					tangents[(i1-4)]=tangents[(i1-3)]=tangents[(i1-2)] = ComputeTangentBasis(vertices[(i1-4)], vertices[(i1-2)], vertices[(i1-3)]);
					tangents[(i1-2)]=tangents[(i1-1)]=tangents[(i1-4)] = ComputeTangentBasis(vertices[(i1-2)], vertices[(i1-4)], vertices[(i1-1)]);
				} else {
					triangles[i2++] = (i1-4);
					triangles[i2++] = (i1-3);
					triangles[i2++] = (i1-2);
					
					triangles[i2++] = (i1-2);
					triangles[i2++] = (i1-1);
					triangles[i2++] = (i1-4);
					
					tangents[(i1-4)]=tangents[(i1-3)]=tangents[(i1-2)] = ComputeTangentBasis(vertices[(i1-4)], vertices[(i1-3)], vertices[(i1-2)]);
					tangents[(i1-2)]=tangents[(i1-1)]=tangents[(i1-4)] = ComputeTangentBasis(vertices[(i1-2)], vertices[(i1-1)], vertices[(i1-4)]);
				}
		} //For

		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.triangles = triangles;
		mesh.tangents = tangents;
		mesh.colors = colors;
		wallMesh.sharedMesh = mesh;
		wallMesh.sharedMesh.RecalculateNormals();
		wallMesh.sharedMesh.RecalculateBounds();
		
		wallMesh.sharedMesh.name = wall.name+"_mesh";
		meshRenderer.material = wallMaterial;

		wall.renderer.castShadows = false;
		// Swapping two indices of every triangle turns the final facing opposite to the winding
		// chosen by flipNormals above.
		ReverseNormals(wallMesh.sharedMesh);
		
		// Vertices are world-space hit points. Offsetting the wall by minus this object's position
		// cancels that position when the wall is a child of this object without rotation or scale,
		// and yShift lifts it.
		wall.transform.localPosition = (transform.position*-1f)+(Vector3.up*yShift);
		
		WallFinalize();
	}
	
	/// <summary>
	/// Adds a random offset within plus or minus currHgt*varianse/100. With a height of 6 and
	/// varianse 10, the result lies between 5.4 and 6.6.
	/// </summary>
	float variant(float currHgt) {
		float variance = currHgt*(varianse*2f)/100f;
		variance*=(float)(Random.value-.5);
		return currHgt+variance;
	}
	
	void WallFinalize() {
		wall.isStatic = true;

		Mesh mesh = wall.GetComponent<MeshFilter>().sharedMesh;
		// The second UV set projects X and Z onto the mesh's bounding box, each in 0..1. With X
		// from -5 to 15, a vertex at X=5 gets U=0.5.
		if(gameObject.GetComponent<CurvedWall>().generateUv2 && mesh) {
			Vector2[] uvs = mesh.uv;
			
			int vertNumbers = mesh.vertices.Length;
			
			float minX = float.MaxValue;
			float minZ = float.MaxValue;
			float maxX = float.MinValue;
			float maxZ = float.MinValue;
			
			for(int i = 0; i<vertNumbers; i++) {
				Vector3 vert = mesh.vertices[i];
				if(vert.x<minX) 
					minX = vert.x;
				if(vert.x>maxX)
					maxX = vert.x;
				
				if(vert.z>maxZ) 
					maxZ = vert.z;
				if(vert.z<minZ)
					minZ = vert.z;
			}
			
			float width = Vector3.Distance(new Vector3(minX, 0, minZ), new Vector3(maxX, 0, minZ));
			float height = Vector3.Distance(new Vector3(minX, 0f, minZ), new Vector3(minX, 0f, maxZ));
			
			float xOffset = -minX;
			float zOffset = -minZ;
			
			for(int i = 0; i<vertNumbers; i++) {
				Vector3 vert = mesh.vertices[i];
				vert.x+= xOffset;
				vert.z+= zOffset;
				uvs[i] = new Vector2(vert.x/width, vert.z/height);
			}
			
			mesh.uv2 = uvs;
			wall.GetComponent<MeshFilter>().sharedMesh = mesh;
		}
	}

	/// <summary>
	/// The Vector2 conversion drops Z, so only the X and Y of the edges count. A zero denominator
	/// gives a zero tangent. W is always 0 because the result comes from Vector3 arithmetic.
	/// </summary>
	Vector4 ComputeTangentBasis(Vector3 v0, Vector3 v1, Vector3 v2) {
	 
	  Vector2 u =  v1 - v0;
	  Vector2 v =  v2 - v0;
   	  
	  Vector4 tangent;
	  tangent = new Vector4();
	 
	  float fDenominator = (u.y * v.x - u.x * v.y);
	 
	  if( fDenominator != 0.0f) {
	    float fScale1 = 1.0f / fDenominator;
	 
	    tangent = ((v1 - v0) * -v.y + (v2 - v0) * u.y) * fScale1;
	    tangent.Normalize();
	  }
	  
	  return tangent;
	}
	
	/// <summary>
	/// Negates the stored normals and swaps the first two indices of each triangle in every
	/// submesh, turning each face around. Normals are then recomputed from the new winding.
	/// </summary>
	public static void ReverseNormals(Mesh mesh) {
		Vector3[] normals = mesh.normals;
	    int numLoops = normals.Length;
	    for ( int idx = 0; idx < numLoops; ++idx )
	        normals[idx] = -normals[idx];

	    numLoops = mesh.subMeshCount;
	    for ( int idx = 0; idx < numLoops; ++idx )
	    {
	        var triangles = mesh.GetTriangles( idx );
	        int numTris = triangles.Length;

	        for ( int i = 0; i < numTris; i += 3 )
	        {
	            int temp = triangles[i + 0];
	            triangles[i + 0] = triangles[i + 1];
	            triangles[i + 1] = temp;
	        }
	        mesh.SetTriangles( triangles, idx );
	    }

	    mesh.normals = normals;
		mesh.RecalculateNormals();
	}
	
	Vector3 RayCast ( Transform pos) {
		RaycastHit hit;
		// On a miss it logs the ray origin and returns (0,0,0), so that vertex lands at the world
		// origin.
		if(Physics.Raycast(pos.position+upShift, Vector3.down, out hit, 200f,1<<raycastLayer)){
			return(hit.point);
		} else{
			Debug.Log("No hit from "+(pos.position+upShift));
			return(Vector3.zero);
		}
	}
}
