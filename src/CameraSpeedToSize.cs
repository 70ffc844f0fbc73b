/*
 * Makes this camera follow a target and zoom out as the player moves faster sideways. Each frame
 * the orthographic size is smoothed toward the player's absolute x velocity, clamped to
 * minCam..maxCam. The position is smoothed toward the target plus the playerPlusX/playerPlusY
 * offset, kept at z -7, and then capped at maxSky.
 */
using UnityEngine;

public class CameraSpeedToSize : MonoBehaviour {

	public Rigidbody2D player;
	public Vector2 speed;
	public Vector2 playervelocity;
	private float playerVel;
	public float smoothTimeCameraSize = 0.5f;
	private float cameraSizeInput;
	private float playerSpeedHelper;
	private float targetSize;
	private float startingSize;
	public Transform target;
	public float smoothTimeCameraFollow;
	private Vector2 velocity;
	public float playerPlusX;
	public float playerPlusY;
	public float minCam;
	public float maxCam;
	public float maxSky;

	void Start () {
		transform.position = new Vector3 (target.position.x + playerPlusX, target.position.y + playerPlusY, -7);
		// These seed the velocity values that SmoothDamp carries between frames for position and
		// size.
		velocity = new Vector2 (0.5f, 0.5f);
		playerVel = 0.5f;
			
	}


	void Update () {
	
		// If any coordinate is NaN, the camera snaps back to the start position.
		if (float.IsNaN (transform.position.x) || float.IsNaN (transform.position.y) || float.IsNaN (transform.position.z)) {
				transform.position = new Vector3 (target.position.x + playerPlusX, target.position.y + playerPlusY, -7);
		}
		// For example, velocity.x of -12 with minCam 5 and maxCam 10 gives a target size of 10.
		cameraSizeInput = Mathf.Clamp (Mathf.Abs (player.velocity.x), minCam, maxCam);

		float newSize = Mathf.SmoothDamp (Camera.main.orthographicSize, cameraSizeInput, ref playerVel, smoothTimeCameraSize);
		GetComponent<Camera>().orthographicSize = newSize;
		//------- Camera movement follow
		Vector2 posi = Vector2.zero;
			posi.x = Mathf.SmoothDamp (transform.position.x, target.position.x + playerPlusX, ref velocity.x, smoothTimeCameraFollow);
			posi.y = Mathf.SmoothDamp (transform.position.y, target.position.y + playerPlusY, ref velocity.y, smoothTimeCameraFollow);
			Vector3 posa = new Vector3 (posi.x, posi.y, -7);
		

		// A Slerp with t = 1 returns posa, so the smoothed position is applied in full.
		transform.position = Vector3.Slerp (transform.position , posa , 1);
		//-----
		//Prevents camera going outside of the sky
		if (transform.position.y > maxSky) {
						transform.position = new Vector3 (transform.position.x, maxSky, -7);
				}
	}
}
