/*
 * Builds a ribbon-shaped mesh and matching polygon collider from the points gathered in
 * CameraPoints.collectedPoints. While more than five points exist and newPoint is set, it rebuilds
 * every frame: it offsets each point sideways by fatness, emits an unindexed triangle list with
 * UVs taken from x and y, outlines the strip for the collider, and computes tangents. When
 * CameraPoints.endDraw is set, it clears the shared point lists and registers the object. It then
 * starts SelfDestruct if that component is present and removes only this component.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshCreate : MonoBehaviour {
	private Vector3[] points;
	private Vector2[] edges;
	private int[] triangles;
	private Vector2[] colliderEdge;
	
	private Vector3 piste;
	private Vector2 uuvee;
	public float fatness = 0.07f;

	public PolygonCollider2D collideri;
	private Mesh mesh;
	
	/// <summary>
	/// Static, so every instance shares these lists; they are emptied after each rebuild and again
	/// when drawing ends.
	/// </summary>
	public static List<Vector3> vertexPoints = new List<Vector3>();
	public static List<Vector2> colliderPoints = new List<Vector2>();
	private List<Vector3> pisteet = new List<Vector3>();
	private List<Vector3> pluspisteet = new List<Vector3> ();
	private List<Vector3> minuspisteet = new List<Vector3> ();
	public static bool newPoint = true;
	
	void Start () {
		transform.position = new Vector3 (0,0,-0.6f);
	}

	
	void Update () {
		drawMesh();
	}
	
	public void drawMesh(){

		// More than five points keeps the Count-2 index below valid; pisteet is emptied at the end
		// of each pass, so each frame rebuilds from the full collected list.
		if (CameraPoints.collectedPoints.Count > 5 && newPoint == true) {
			newPoint = true;

			foreach (Vector3 item in CameraPoints.collectedPoints) {
				pisteet.Add(item);
			}
			
			Vector3 kohtisuoraan = new Vector3 ();
			Vector3 cross = new Vector3 ();
			Vector3 plus = new Vector3 ();
			Vector3 minus = new Vector3 ();
			for (int i = 0; i < pisteet.Count-1; i++) {
				kohtisuoraan = pisteet[i] - pisteet[i+1];
				// Crossing the segment with forward gives its in-plane perpendicular: a stroke
				// moving right gives kohtisuoraan (-1,0,0) and cross (0,1,0), so with fatness 0.07
				// the point (2,0,0) gets plus (2,0.07,0) and minus (2,-0.07,0).
				cross = Vector3.Cross(kohtisuoraan, Vector3.forward);
				cross.z = 0;
				cross.Normalize ();

				if (i == 0) {
					plus = fatness * cross + pisteet[i];
					minus = (-fatness)*cross +pisteet[i];
				}
				else if (i == pisteet.Count-1) {
					plus = fatness * cross + pisteet[i];
					minus = (-fatness)*cross +pisteet[i];
				}
				else {
					plus = fatness * cross + pisteet[i] ;
					minus = (-fatness)*cross + pisteet[i] ;
				}
				pluspisteet.Add(plus);
				minuspisteet.Add(minus);

			}
			
			// The last point has no following segment, so it reuses the final segment's direction;
			// this makes pluspisteet and minuspisteet as long as pisteet.
			kohtisuoraan = pisteet[pisteet.Count-2] - pisteet[pisteet.Count-1];
			cross = Vector3.Cross(kohtisuoraan, Vector3.forward);
			cross.z = 0;
			cross.Normalize ();
			plus = fatness * cross + pisteet[pisteet.Count-1] ;
			minus = (-fatness)*cross +pisteet[pisteet.Count-1] ;
			pluspisteet.Add(plus);
			minuspisteet.Add(minus);

			
			// Each segment yields four triangles of twelve unshared vertices, two on each side of
			// the centre line; six points give 60 vertices.
			for (int i = 0; i < pisteet.Count-1; i++) {
				vertexPoints.Add(pluspisteet[i]);
				vertexPoints.Add(pluspisteet[i+1]);
				vertexPoints.Add(pisteet[i]);
				
				vertexPoints.Add(pluspisteet[i+1]);
				vertexPoints.Add(pisteet[i+1]);
				vertexPoints.Add(pisteet[i]);
				
				
				vertexPoints.Add(pisteet[i]);
				vertexPoints.Add(pisteet[i+1]);
				vertexPoints.Add(minuspisteet[i]);
				
				vertexPoints.Add(pisteet[i+1]);
				vertexPoints.Add(minuspisteet[i+1]);
				vertexPoints.Add(minuspisteet[i]);
			}

			// The outline runs from the first centre point along the plus side to the last centre
			// point, then back along the minus side and closes at the start; six points give 15
			// outline points.
			colliderPoints.Add(pisteet[0]);
			
			for (int i = 0; i < pluspisteet.Count; i++) {
				colliderPoints.Add(pluspisteet[i]);
			}
			colliderPoints.Add(pisteet[pisteet.Count-1]);
			for (int i = minuspisteet.Count-1; i >= 0; i--) {
				colliderPoints.Add(minuspisteet[i]);
			}
			colliderPoints.Add(pisteet[0]);
			
			//		Asetetaan verteksit
			points = new Vector3[vertexPoints.Count];
			// UVs equal the vertex x and y, so the texture maps by position rather than along the
			// stroke.
			edges = new Vector2[vertexPoints.Count];
			triangles = new int[points.Length];
			colliderEdge = new Vector2[colliderPoints.Count];
			

			for (int i = 0; i < points.Length; i++) {
				piste = vertexPoints[i];
				points[i] = new Vector3(piste.x, piste.y, 0);
			}
			
			for (int i = 0; i < edges.Length; i++) {
				edges[i] = new Vector2(vertexPoints[i].x, vertexPoints[i].y);
			}
			
			// Vertices are never shared, so the triangle list is just 0, 1, 2 and so on.
			for (int i =0; i < triangles.Length; i++) {
				triangles[i] = i;
			}
			
			for (int i = 0; i < colliderEdge.Length; i++) {
				colliderEdge[i] = new Vector2(colliderPoints[i].x, colliderPoints[i].y);
			}

			pisteet.Clear ();
			pluspisteet.Clear ();
			minuspisteet.Clear ();
			colliderPoints.Clear ();
			vertexPoints.Clear ();

			//		Luodaan mesh
			if (mesh == null)
				mesh = new Mesh();
			GetComponent<MeshFilter> ().mesh = mesh;
			mesh.Clear();
			

			
			mesh.vertices = points;
			mesh.uv = edges;
			mesh.triangles = triangles;
			
			
			mesh.RecalculateNormals ();
			
			GetComponent<MeshRenderer> ().enabled = true;
			collideri.points = colliderEdge;
			collideri.SetPath (0 , colliderEdge);
			collideri.enabled = true;
			
			
			
			
				//tangenttien pyöritys
				
				int[] tris = mesh.triangles;
				Vector3[] vert = mesh.vertices;
				Vector2[] uv = mesh.uv;
				Vector3[] norm = mesh.normals;
				
				long triangleCount = tris.Length;
				long vertexCount = vert.Length;
				
				Vector3[] tan1 = new Vector3[vertexCount];
				Vector3[] tan2 = new Vector3[vertexCount];
				
				Vector4[] tangents = new Vector4[vertexCount];
				
				for (long a = 0; a < triangleCount; a += 3) {
					long i1 = tris[a + 0];
					long i2 = tris[a + 1];
					long i3 = tris[a + 2];
					
					Vector3 v1 = vert[i1];
					Vector3 v2 = vert[i2];
					Vector3 v3 = vert[i3];
					
					Vector2 w1 = uv[i1];
					Vector2 w2 = uv[i2];
					Vector2 w3 = uv[i3];
					
					float x1 = v2.x - v1.x;
					float x2 = v3.x - v1.x;
					float y1 = v2.y - v1.y;
					float y2 = v3.y - v1.y;
					float z1 = v2.z - v1.z;
					float z2 = v3.z - v1.z;
					
					float s1 = w2.x - w1.x;
					float s2 = w3.x - w1.x;
					float t1 = w2.y - w1.y;
					float t2 = w3.y - w1.y;
					
					// Because UVs equal x and y with z zero, every non-degenerate triangle gives
					// sdir (1,0,0) and tdir (0,1,0).
					float r = 1.0f / (s1 * t2 - s2 * t1);
					Vector3 sdir = new Vector3((t2 * x1 - t1 * x2) * r, (t2 * y1 - t1 * y2) * r, (t2 * z1 - t1 * z2) * r);
					Vector3 tdir = new Vector3((s1 * x2 - s2 * x1) * r, (s1 * y2 - s2 * y1) * r, (s1 * z2 - s2 * z1) * r);
					
					tan1[i1] += sdir;
					tan1[i2] += sdir;
					tan1[i3] += sdir;
					
					tan2[i1] += tdir;
					tan2[i2] += tdir;
					tan2[i3] += tdir;
				}
				
				// Each accumulated tangent is made perpendicular to the normal and unit length.
				for (long a = 0; a < vertexCount; ++a) {
					Vector3 n = norm[a];
					Vector3 t = tan1[a];
					
					Vector3.OrthoNormalize(ref n, ref t);
					tangents[a].x = t.x;
					tangents[a].y = t.y;
					tangents[a].z = t.z;
					// w is the handedness sign: -1 when the normal-cross-tangent points against
					// the accumulated tdir.
					tangents[a].w = (Vector3.Dot(Vector3.Cross(n, t), tan2[a]) < 0.0f) ? -1.0f : 1.0f;
				}
				
				mesh.tangents = tangents;
			
		}

		// This runs whether or not a mesh was built this frame, and clearing collectedPoints makes
		// the next stroke start empty.
		if (CameraPoints.endDraw == true) {
			objectCreator.timeIsNigh = true;
			CameraPoints.endDraw = false;
			vertexPoints.Clear();
			CameraPoints.collectedPoints.Clear();
			CameraPoints.playerDrawnObjects.Add (gameObject);
			if(this.transform.GetComponent<SelfDestruct>() != null) {
				this.transform.GetComponent<SelfDestruct>().startInvoke();
				this.transform.GetComponent<SelfDestruct>().startCountDown(3);
			}
			// Destroying only this component leaves the finished mesh and collider on the game
			// object.
			Destroy (this);
			
		}
	}
}
