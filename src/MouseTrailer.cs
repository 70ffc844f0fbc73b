using UnityEngine;

public class MouseTrailer : MonoBehaviour {
	public static bool linebool;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Follows the cursor only while linebool is set elsewhere.
		if (linebool == true) {
			transform.localPosition = CameraPoints.cursorLocation;
		}
	}
}
