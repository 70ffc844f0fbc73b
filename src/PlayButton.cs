using UnityEngine;
using System.Collections;
//the main menu level is 0 and levels are playable if opened
public class PlayButton : MonoBehaviour {
	void OnMouseUp(){//on mouse up function on this button loads play screen (first level is '1' from GMs openedLevels%)
		StartCoroutine ("GoPlay");
	}
	/// <summary>
	/// Always loads scene 1; needs a scene object named GM with a Fading component.
	/// </summary>
	IEnumerator GoPlay(){//fades screen and loads scene
		float fadetime = GameObject.Find ("GM").GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSeconds(fadetime);
		Application.LoadLevel(1);
	}
}
