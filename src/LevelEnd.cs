/*
 * When an Aura-tagged collider enters this trigger, GM shows the end-of-level scores.
 */
using UnityEngine;

public class LevelEnd : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "Aura") {
			Debug.Log ("osui");
			GM.instance.ShowScores();
		}
	}
}
