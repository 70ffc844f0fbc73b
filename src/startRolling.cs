using UnityEngine;

//holds the roll flag of the player
public class startRolling : MonoBehaviour {
	public static bool startRoll;
}
