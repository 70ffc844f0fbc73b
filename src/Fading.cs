using UnityEngine;

//fades the screen to black and back, drawn over everything through GUI
public class Fading : MonoBehaviour {
	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.8f;
	public float alpha = 1.0f;
	private int drawDepth = -1000;
	private int fadeDir = -1;//-1 fades in (to clear), 1 fades out (to black)

	void OnGUI(){
		// alpha starts at 1 and fadeDir at -1, so each scene opens from black and is clear after 1
		// / 0.8 = 1.25 s.
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01 (alpha);
		GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth = drawDepth;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fadeOutTexture);
	}

	public float BeginFade(int direction){//returns the time the fade takes so callers can wait for it
		fadeDir = direction;
		return fadeSpeed;
	}

	void OnLevelWasLoaded(int level){//a new scene fades back in
		BeginFade (-1);
	}
}
