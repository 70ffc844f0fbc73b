using UnityEngine;

public class MainMenuMove : MonoBehaviour {
	public float speed;
	// Update is called once per frame
	void Update () {
		// Moves right by speed every frame, so scroll rate depends on frame rate.
		transform.position = new Vector3 (transform.position.x + speed, transform.position.y);
	}
}
