using UnityEngine;

//toggles highscores between visible and invisible
public class HighScoresButton : MonoBehaviour {
	public Transform scoreSheet;
	private GUIText[] texts;

	void Start () {//sets all texts to show on button
		// Texts are collected once, so texts added later under scoreSheet are not toggled.
		this.texts = scoreSheet.GetComponentsInChildren<GUIText>();
	}
	/// <summary>
	/// The sheet's GUITexture enabled state is the only thing read; every text follows it.
	/// </summary>
	void OnMouseUp(){	//based on enabled value makes texts visible or invisible
		if (scoreSheet.GetComponent<GUITexture> ().enabled == true) {
			scoreSheet.GetComponent<GUITexture> ().enabled = false;
			foreach (GUIText tx in texts) {
				tx.enabled = false;				
			}
		}
		else if (scoreSheet.GetComponent<GUITexture> ().enabled == false) {
			scoreSheet.GetComponent<GUITexture>().enabled = true;
			foreach (GUIText tx in texts) {
				tx.enabled = true;
			}
		}
		
	}
}
