// Stand-in for the game engine's built-in components: colliders with ray and line casts, rigid
// bodies that only hold their fields, renderers, meshes, audio, cameras, animations, particles
// and gizmos. Nothing is drawn or simulated; sounds and gizmos are printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class ContactPoint { public Vector3 point, normal; }
	public class Collision
	{
		public ContactPoint[] contacts = new ContactPoint[0];
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			if (d.sqrMagnitude == 0) return false;
			// Rays stop at 100000 units; Unity's default range is unlimited.
			float best = Math.Min(maxDistance, 100000f);
			bool found = false;
			foreach (Collider c in (Collider[])Object.FindObjectsOfType(typeof(Collider)))
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t; Vector3 n;
				if (c.Intersect(origin, d, best, out t, out n) && t <= best)
				{
					best = t; found = true;
					hitInfo = new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c };
				}
			}
			return found;
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
		{
			float len = Vector3.Distance(start, end);
			if (len == 0) { hitInfo = new RaycastHit(); return false; }
			return Raycast(start, end - start, out hitInfo, len, layerMask);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>Ray against the collider in its local space: distance along the ray and the hit's normal.</summary>
		internal virtual bool Intersect(Vector3 origin, Vector3 dir, float maxDist, out float t, out Vector3 normal) { t = 0; normal = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override bool Intersect(Vector3 origin, Vector3 dir, float maxDist, out float t, out Vector3 normal)
		{
			t = 0; normal = Vector3.zero;
			Matrix4x4 w2l = transform.worldToLocalMatrix;
			Vector3 o = w2l.MultiplyPoint(origin) - center;
			Vector3 e = w2l.MultiplyPoint(origin + dir * maxDist) - center;
			Vector3 d = e - o;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, hh = { size.x / 2, size.y / 2, size.z / 2 };
			float tmin = 0, tmax = 1; int axis = -1; float sign = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dd[i]) < 1e-9f)
				{
					if (oo[i] < -hh[i] || oo[i] > hh[i]) return false;
					continue;
				}
				float t1 = (-hh[i] - oo[i]) / dd[i], t2 = (hh[i] - oo[i]) / dd[i];
				float s = -1;
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; s = 1; }
				if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			t = tmin * maxDist;
			Vector3 ln = axis == 0 ? new Vector3(sign, 0, 0) : axis == 1 ? new Vector3(0, sign, 0) : axis == 2 ? new Vector3(0, 0, sign) : -dir;
			// A ray starting inside the box hits at distance 0 with normal -dir; Unity never
			// reports a collider the ray starts in.
			normal = axis < 0 ? -dir : (transform.rotation * ln).normalized;
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override bool Intersect(Vector3 origin, Vector3 dir, float maxDist, out float t, out Vector3 normal)
		{
			t = 0; normal = Vector3.zero;
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			Vector3 c = transform.TransformPoint(center);
			Vector3 oc = origin - c;
			float b = Vector3.Dot(oc, dir), q = oc.sqrMagnitude - r * r;
			// An origin inside the sphere likewise hits at distance 0.
			if (q <= 0) { normal = -dir; return true; }
			float disc = b * b - q;
			if (disc < 0) return false;
			t = -b - (float)Math.Sqrt(disc);
			if (t < 0 || t > maxDist) return false;
			normal = (origin + dir * t - c).normalized;
			return true;
		}
	}

	/// <summary>A collider from a mesh's triangles (both faces), for flat shapes such as target rings.</summary>
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		internal override bool Intersect(Vector3 origin, Vector3 dir, float maxDist, out float t, out Vector3 normal)
		{
			t = maxDist; normal = Vector3.zero;
			if (sharedMesh == null) return false;
			// Rays that pass wide of the mesh's bounding sphere are rejected first.
			float radius = 0;
			foreach (Vector3 p0 in sharedMesh.vertices) radius = Math.Max(radius, p0.magnitude);
			Vector3 ls = transform.lossyScale;
			radius *= Math.Max(Math.Abs(ls.x), Math.Max(Math.Abs(ls.y), Math.Abs(ls.z)));
			Vector3 toC = transform.position - origin;
			float along = Mathf.Clamp(Vector3.Dot(toC, dir), 0, maxDist);
			if ((origin + dir * along - transform.position).sqrMagnitude > radius * radius + 1e-6f) return false;
			// In the mesh's space: the ray from o along d, where d spans maxDist of world distance.
			Matrix4x4 w2l = transform.worldToLocalMatrix;
			Vector3 o = w2l.MultiplyPoint(origin), d = w2l.MultiplyPoint(origin + dir * maxDist) - o;
			Vector3[] v = sharedMesh.vertices; int[] tri = sharedMesh.triangles;
			float best = 1; bool hit = false;
			for (int i = 0; i + 2 < tri.Length; i += 3)
			{
				Vector3 a = v[tri[i]], e1 = v[tri[i + 1]] - a, e2 = v[tri[i + 2]] - a, p = Vector3.Cross(d, e2);
				float det = Vector3.Dot(e1, p);
				if (Math.Abs(det) < 1e-12f) continue;
				Vector3 s = o - a;
				float u = Vector3.Dot(s, p) / det;
				if (u < 0 || u > 1) continue;
				Vector3 q = Vector3.Cross(s, e1);
				float w = Vector3.Dot(d, q) / det;
				if (w < 0 || u + w > 1) continue;
				float k = Vector3.Dot(e2, q) / det;
				if (k < 0 || k > best) continue;
				best = k; hit = true;
				normal = transform.rotation * Vector3.Cross(e1, e2).normalized;
			}
			if (!hit) return false;
			t = best * maxDist;
			// Both faces are hit and the normal is turned toward the ray; Unity by default does
			// not hit a mesh collider's back faces.
			if (Vector3.Dot(normal, dir) > 0) normal = -normal;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation, useGravity = true, isKinematic;
		public Vector3 velocity;
		public bool sleeping;
		public void Sleep() { sleeping = true; }
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1, 1);
		/// <summary>
		/// Both setters ignore the property name and set the main texture's values; Unity sets the
		/// named property.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { mainTextureScale = scale; }
	}

	public class Renderer : Component
	{
		Material m_Material;
		public bool enabled = true;
		public bool castShadows = true;
		public Material material { get { return m_Material ?? (m_Material = new Material { name = name }); } set { m_Material = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public List<Vector3> positions = new List<Vector3>();
		public Color startColor, endColor;
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetVertexCount(int count)
		{
			while (positions.Count < count) positions.Add(Vector3.zero);
			if (positions.Count > count) positions.RemoveRange(count, positions.Count - count);
		}
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Mesh : Object
	{
		/// <summary>
		/// These arrays are plain fields, so editing a returned array changes the mesh; Unity's
		/// properties hand out copies.
		/// </summary>
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector4[] tangents = new Vector4[0];
		public Vector2[] uv = new Vector2[0], uv2 = new Vector2[0];
		public Color[] colors = new Color[0];
		/// <summary>
		/// One submesh only: GetTriangles and SetTriangles ignore the submesh index, unlike Unity.
		/// </summary>
		public int subMeshCount { get { return 1; } }
		public int[] GetTriangles(int submesh) { return (int[])triangles.Clone(); }
		public void SetTriangles(int[] tris, int submesh) { triangles = tris; }
		/// <summary>
		/// Does nothing, since this stub keeps no bounds; Unity recomputes them from the vertices.
		/// </summary>
		public void RecalculateBounds() { }
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
				Vector3 f = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
				n[a] += f; n[b] += f; n[c] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			normals = n;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Returns the shared mesh itself; Unity's mesh getter gives the filter its own copy on
		/// first access.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class GUIText : Behaviour { public string text = string.Empty; }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying;
		public void Play() { isPlaying = true; Debug.Log("[sound] " + name); }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5;
		public int cullingMask = -1;
		public float[] layerCullDistances = new float[32];
	}

	public class Animation : Behaviour
	{
		/// <summary>The default clip, and the clip last asked for.</summary>
		public string clip = string.Empty, playing = string.Empty;
		/// <summary>
		/// Play always returns true and isPlaying stays true until Stop; Unity returns false for a
		/// missing clip and stops at the clip's end.
		/// </summary>
		public bool Play() { playing = clip; return true; }
		public bool Play(string animation) { playing = animation; return true; }
		public void CrossFade(string animation, float fadeLength) { playing = animation; }
		public void Stop() { playing = string.Empty; }
		public bool isPlaying { get { return playing.Length > 0; } }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public float maxEnergy = 1;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; Debug.Log("[effect] " + name); }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>The editor's gizmos: each draw call is printed.</summary>
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawSphere(Vector3 center, float radius) { Debug.Log("[gizmo] sphere " + center + " r=" + radius + " " + color); }
		public static void DrawWireSphere(Vector3 center, float radius) { Debug.Log("[gizmo] wire sphere " + center + " r=" + radius + " " + color); }
		public static void DrawLine(Vector3 from, Vector3 to) { Debug.Log("[gizmo] line " + from + " " + to + " " + color); }
	}
}
