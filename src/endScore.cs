using UnityEngine;

public class endScore : MonoBehaviour {
	private GUIText[] textChildren;
	// Update is called once per frame
	void Update () {
		checkGameStatus ();
	}

	void checkGameStatus()
	{	
		if (GameManager.ended) {
		}
	}
}
