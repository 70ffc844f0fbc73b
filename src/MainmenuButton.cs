using UnityEngine;
using System.Collections;

//lets user to get to mainmenu
public class MainmenuButton : MonoBehaviour {
	void OnMouseUp(){//on mouse up fades screen and loads level zero aka the main menu
		StartCoroutine ("GoHome");
	}
	/// <summary>
	/// Needs a scene object named GameManager with a Fading component; scene 0 loads after the
	/// returned fade time.
	/// </summary>
	IEnumerator GoHome(){
		float fadetime = GameObject.Find ("GameManager").GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSeconds(fadetime);
		Application.LoadLevel(0);
	}
}
