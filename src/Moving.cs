using UnityEngine;

//moves the player through the level, performs boosts and handles what the player meets
public class Moving : MonoBehaviour {
	public static bool boosthelper;
	public static bool boostiFx;
	public static bool gameStarted;
	public static bool isGrounded;
	public float speed = 8f;
	public float boostSpeed = 10f;
	public float slowDown = 5f;
	private Rigidbody2D body;

	void Awake () {//statics outlive a scene load, so every level starts them fresh
		boosthelper = false;
		boostiFx = false;
		isGrounded = false;
		gameStarted = true;
		body = GetComponent<Rigidbody2D> ();
	}

	/// <summary>
	/// A boost sets the x speed to 8 + 10 = 18. At slowDown 5 a second it is back to 8 after 2 s,
	/// and Max keeps it from going under speed.
	/// </summary>
	void FixedUpdate () {
		if (GameManager.ended) {//the game is over: the player stops
			body.velocity = new Vector2 (0, body.velocity.y);
			return;
		}
		if (boosthelper) {//boost requested by the button or a chili
			boosthelper = false;
			boostiFx = true;
			body.velocity = new Vector2 (speed + boostSpeed, body.velocity.y);//a boost during a boost starts it again
		}
		else//a boost slows back down to running speed
			body.velocity = new Vector2 (Mathf.Max (speed, body.velocity.x - slowDown * Time.deltaTime), body.velocity.y);
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Berry" && col.gameObject.activeSelf) {
			col.gameObject.SetActive (false);//counted once even when both player colliders meet it
			Destroy (col.gameObject);
			GM.instance.CollectedDiamondInLevel ();
		}
		BirdLogic bird = col.GetComponent<BirdLogic> ();
		// struck is checked so that a bird met by both player colliders is struck only once.
		if (bird != null && !bird.struck) {
			bird.Struck ();
		}
	}
}
