using UnityEngine;

//class for pause which has two graphics one for play and one for pause
public class PausePlayButton : MonoBehaviour {
	public Texture2D play;
	public Texture2D pause;
	private GUITexture picture;
	
	/// <summary>
	/// helper starts true, so the first release stops time and shows the play graphic; each later
	/// release flips both.
	/// </summary>
	private bool helper;
	// Use this for initialization
	void Start () {
		picture = GetComponent<GUITexture>();
		helper = true;
	
	}
	void OnMouseUp(){//based on helpers value changes between play | pause graphic
		if (helper) {
			picture.texture = play;
			Time.timeScale = 0;//time is stopped
			}
			else{
			picture.texture = pause;
			Time.timeScale = 1;//time is played
			}
		helper = !helper;//helper is changed
	}
}
