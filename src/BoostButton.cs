using UnityEngine;

//class to build buttons on screen/gUI and give them features and function
public class BoostButton : MonoBehaviour {
	public Texture2D buttonUp;
	public Texture2D buttonDown;
	private GUITexture texture;
	// Use this for initialization
	void Start () {//enables use of the button first
		GetComponent<GUITexture> ().enabled = true;
	
	}
	
	// Update is called once per frame
	void Update () {
		// Once GameManager.ended is set, the texture is disabled again every frame.
		if (GameManager.ended) {//after game end disables the button
			GetComponent<GUITexture>().enabled = false;		
		}
	}
	/// <summary>
	/// The boost is requested on release; the down texture only shows the press.
	/// </summary>
	void OnMouseUp(){
		Moving.boosthelper = true;
		GetComponent<GUITexture> ().texture = buttonUp;
	}
	void OnMouseDown(){
		GetComponent<GUITexture> ().texture = buttonDown;
	}
}
