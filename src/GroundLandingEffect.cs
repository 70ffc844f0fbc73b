using UnityEngine;
//handles the effect of landing on ground
public class GroundLandingEffect : MonoBehaviour {

	public ParticleSystem particleSystem;
	
	// Use this for initialization
	void Awake () {
		// Emission starts off and is then re-checked every frame.
		particleSystem.enableEmission = false;
	
	}
	
	// to control when the particle system button should be rendered
	void EnableEmission(){
		// Dust is emitted for as long as the player is grounded.
		if(Moving.isGrounded == true){
			particleSystem.enableEmission = true;
		}
		else
			particleSystem.enableEmission = false;
	}
	// Update is called once per frame
	void Update () {
		
		EnableEmission ();
	}
}
