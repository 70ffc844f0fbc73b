using UnityEngine;
using System.Collections;

//restarts level by loading current level
public class RestartButton : MonoBehaviour {
	
	void OnMouseUp(){//restarts level
		StartCoroutine ("RestartLevel");
	}
	/// <summary>
	/// Needs a scene object named GameManager with a Fading component; reloads the current scene
	/// index after the fade.
	/// </summary>
	IEnumerator RestartLevel(){//fades screen and loads the scene
		float fadetime = GameObject.Find ("GameManager").GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSeconds(fadetime);
		Application.LoadLevel(Application.loadedLevel);
	}
}
