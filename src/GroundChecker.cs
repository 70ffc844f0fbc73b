using UnityEngine;

//ground checker checks if player is grounded or not through collision
public class GroundChecker : MonoBehaviour {
	
	public Transform player;
	public float offSet;
	public Transform cached;
	private void Awake() { //catching transform
        cached = gameObject.GetComponent<Transform>();
    }
	
	/// <summary>
	/// Follows the player every frame at offSet below, so its trigger samples the ground under the
	/// feet.
	/// </summary>
	void Update () { 
		cached.position = new Vector3(player.position.x, player.position.y - offSet, player.position.z);
	}
	
	void OnTriggerStay2D(Collider2D col)
	{
		if (col.gameObject.tag == "Ground" || col.gameObject.tag == "pDrawn")//OK to hit pre-defined grids and player drawn specific grids
		{
			Moving.isGrounded = true;
		}
	}
	/// <summary>
	/// Leaving any one ground collider clears the flag, even if another still overlaps;
	/// OnTriggerStay2D sets it again on the next physics step. Leaving a collider of any tag also
	/// ends the roll.
	/// </summary>
	void OnTriggerExit2D(Collider2D col)
	{
		if (col.gameObject.tag == "Ground" || col.gameObject.tag == "pDrawn")//OK to hit pre-defined grids and player drawn specific grids
		{
			Moving.isGrounded = false;
		}
		if(startRolling.startRoll){
			startRolling.startRoll = false;
		}
	}
}
