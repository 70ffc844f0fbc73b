/*
 * Any 2D trigger contact sets Moving.boosthelper and destroys this crystal.
 */
using UnityEngine;

public class CrystalBoost : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D col){
		Moving.boosthelper = true;
		Destroy (gameObject);

	}
}
