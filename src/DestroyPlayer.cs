/*
 * Destroys any object tagged Aura that enters this object's 2D trigger.
 */
using UnityEngine;

public class DestroyPlayer : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Aura") {
			Destroy(col.gameObject);
		}
	}
}
