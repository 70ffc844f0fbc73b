using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns mouse drags into ground strokes. All shared state is static, so other scripts can read it
/// without a reference, and it outlives the scene.
/// </summary>
public class CameraPoints : MonoBehaviour {

	public Material lineMaterial;

	private Vector3 piste;
	private Vector3 tempPiste;
	public float distance;
	private Vector3 lastMousePosition;

	private int x;
	private int y;
	private int z;

	private Vector3 plusPoint;
	private Vector3 minusPoint;

	private float time;
	public float drawtime;
	
	
	private List<Vector3> pisteet = new List<Vector3> ();
	private List<Vector3> pluspisteet = new List<Vector3>();
	private List<Vector3> minuspisteet = new List<Vector3>();

	private bool readyForNext = true;

	public static List<Vector3> collectedPoints = new List<Vector3>();
	public static List<Vector3> vertexPoints = new List<Vector3>();

	public static List<Vector2> colliderPoints = new List<Vector2>();
	public static List<GameObject> playerDrawnObjects = new List<GameObject> ();

	public static Vector3 cursorLocation;

	public static bool endDraw = false;

	public static bool paused = false;

	public static int draw = 0;

	void Start(){
		// Static lists survive a scene reload, so they are emptied here to start each scene with
		// no leftover stroke.
		collectedPoints.Clear ();
		vertexPoints.Clear ();
		colliderPoints.Clear ();
		playerDrawnObjects.Clear ();
		endDraw = false;
		cursorLocation = new Vector3 (0, 0, 0);
		paused = false;
		draw = 0;
	}
	
	void Update () {

		puhdistus ();
		drawTrail (); //Draws the mouse trail
		drawLine(); //The main ground drawing mechanics
		
	}

	//Just something to show the mouse cursor trail
	private void drawTrail (){

		//If game is not paused
		if (Time.timeScale != 0) {

			//If left mouse button is used
			if (Input.GetButton ("Fire1")) {
				//Get the cursor position
				cursorLocation = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane + 11));
			
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction);
			
			
				//If cursor is clicking somehting with a tag
				if (Physics2D.Raycast (ray.origin, ray.direction) && hit.transform.gameObject.tag != null) {
					//Start updating cursors trail
					MouseTrailer.linebool = true;
				}
			} else {
				MouseTrailer.linebool = false;
			}
		}
	}
	
	private void drawLine (){


		//if game is not paused
		if (Time.timeScale != 0) {

			//starting drawing timer
			if (Input.GetButtonDown ("Fire1")) {
				time = Time.time;
			}

			// A point is taken only when the cursor has moved more than distance in screen pixels,
			// counted as |dx|+|dy| (3 right and 4 up counts as 7). It must also be within drawtime
			// seconds of the press.
			if (Input.GetButton ("Fire1")) {
			
				//If moved 'distance' amount since last point
				if (Mathf.Abs (lastMousePosition.x - Input.mousePosition.x) + Mathf.Abs (lastMousePosition.y - Input.mousePosition.y) > distance && time + drawtime > Time.time) {

					//marking that drawing is running
					readyForNext = false;

					//Casting ray to see if cursor is not clicking anything
					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction);

					//If not clicking anything or user is drawing from outside the ground zone
					if (hit.collider == null || hit.collider.tag == "Ground") {
						endDraw = false;
						//Getting the current cursor position
						piste = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane));
						// Kept in screen space, because the spacing check compares it with
						// Input.mousePosition.
						lastMousePosition = Input.mousePosition;

			
						collectedPoints.Add (piste);
					}
				} 
			} 

			//after X seconds clear the drawing and stop the drawing
			if (time + drawtime < Time.time && readyForNext == false) {
				// readyForNext makes the timeout fire once per stroke instead of every frame after
				// drawtime runs out.
				readyForNext = true;
				endDraw = true;
				collectedPoints.Clear ();
			}

			//End drawing
			if (Input.GetButtonUp ("Fire1") && collectedPoints.Count > 3) {
				// Only strokes with more than three points end with endDraw; shorter ones are just
				// dropped.
				readyForNext = true;
				endDraw = true;
				collectedPoints.Clear ();
			} else if (Input.GetButtonUp ("Fire1")) {
				//if only a point or a line
				readyForNext = true;
				collectedPoints.Clear ();
			}
		}
	}

	//cleansing mesh lines
	public void puhdistus(){
		// Keeps at most three drawn objects, removing the oldest first. Only one is removed per
		// frame.
		if (playerDrawnObjects.Count >3) {
			GameObject delobje = playerDrawnObjects [0];
			playerDrawnObjects.RemoveAt (0);
			Destroy (delobje);
		}
	}
	
	/// <summary>
	/// Moves collectedPoints into pisteet and builds a strip 0.07 wide on each side of the stroke,
	/// then a closed collider outline around it.
	/// </summary>
	private void sortMesh(List<Vector3> points){
		foreach(Vector3 kopioi in collectedPoints){
			pisteet.Add (kopioi);
		}
		collectedPoints.Clear ();
		//   4   0    
		//   5   3
		//   6   2
		//   7   1
		if (pisteet.Count > 3) {
			Vector3 distance = new Vector3 ();
			Vector3 plusMinus = new Vector3 ();
			Vector3 plusPoint = new Vector3 ();
			Vector3 minusPoint = new Vector3 ();

			for (int i = 0; i < pisteet.Count-1; i++){
			
				distance = pisteet[i] - pisteet[i + 1];
				// Crossing with forward gives the in-plane normal, e.g. segment (1,0,0) gives
				// (0,-1,0). Two equal points give a zero normal, so both offsets sit on the point.
				plusMinus = Vector3.Cross(distance, Vector3.forward);
				plusMinus.z = 0;
				plusMinus.Normalize();
				if(i == 0){
					plusPoint = 0.07f * plusMinus + pisteet[i];
					minusPoint = -0.07f * plusMinus + pisteet[i];
				}
				else if(i == pisteet.Count -1){
					plusPoint = 0.07f * plusMinus + pisteet[i];
					minusPoint = -0.07f * plusMinus + pisteet[i];
				}
				else{
					plusPoint = 0.07f * plusMinus + pisteet[i];
					minusPoint = -0.07f * plusMinus + pisteet[i];
				}
							
				pluspisteet.Add (plusPoint);
				minuspisteet.Add (minusPoint);
			}
			
			//viimeisten pluspisteiden laskenta
			distance = pisteet[pisteet.Count-2] - pisteet[pisteet.Count-1];
			// The loop stops one short, so the last point reuses the final segment's normal. This
			// keeps the plus and minus lists the same length as pisteet.
			plusMinus = Vector3.Cross(distance, Vector3.forward);
			
			plusMinus.z = 0;
			plusMinus.Normalize();
						
			plusPoint = 0.07f * plusMinus + pisteet[pisteet.Count-1];
			minusPoint = -0.07f * plusMinus + pisteet[pisteet.Count-1];

			pluspisteet.Add (plusPoint);
			minuspisteet.Add (minusPoint);
			//-------------------
			
			
			//Looppa kolmiot ja laita tulokset colissin pisteiksi----------------------------------
			for(int h = 0; h < pisteet.Count -1; h ++){
				// Twelve vertices per segment: two triangles on the plus side and two on the minus
				// side.
				vertexPoints.Add (pluspisteet[h]);
				vertexPoints.Add (pluspisteet[h+1]);
				vertexPoints.Add (pisteet[h]);
				vertexPoints.Add (pisteet[h]);
				vertexPoints.Add (pisteet[h+1]);
				vertexPoints.Add (pluspisteet[h+1]);
				vertexPoints.Add (pisteet[h]);
				vertexPoints.Add (pisteet[h+1]);
				vertexPoints.Add (minuspisteet[h]);
				vertexPoints.Add (minuspisteet[h]);
				vertexPoints.Add (minuspisteet[h + 1]);
				vertexPoints.Add (pisteet[h + 1]);
			}
			//------------------------------------------------------------------------------------

			//----------
			//Collider pistejaottelu
			//Pohjapiste .... pluspisteitten ALGUKSI pojaottelu .... pistepiste .... minuspisteitten vastakkainen pojjajaottelu .... pohjapiste
			
			colliderPoints.Add(pisteet[0]);
			// The outline runs out along the plus side and back along the minus side in reverse,
			// ending on the first point, so the path closes without crossing itself.
			for(int j = 0; j < pluspisteet.Count; j++)
				colliderPoints.Add(pluspisteet[j]);
			colliderPoints.Add(pisteet[pisteet.Count-1]);
			for(int k = minuspisteet.Count-1; k >= 0; k--)
				colliderPoints.Add(minuspisteet[k]);
			colliderPoints.Add(pisteet[0]);

	 	} else {
			// Three or fewer points build nothing.
			pisteet.Clear ();
			collectedPoints.Clear ();
		}

	}
}
