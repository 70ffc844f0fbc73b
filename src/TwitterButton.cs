using UnityEngine;

//opens given web site waen button is pressed
public class TwitterButton : MonoBehaviour {
	/// <summary>
	/// Opens the page in the platform's browser when the click is released over this object.
	/// </summary>
	void OnMouseUp (){
		Application.OpenURL ("https://twitter.com/Example_Studio");
	}
}
