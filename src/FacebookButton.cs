using UnityEngine;

//class to connect button and link along it for twitter and facebook
public class FacebookButton : MonoBehaviour {
	/// <summary>
	/// Opens the page in the platform's browser when the click is released over this object.
	/// </summary>
	void OnMouseUp (){//on buttton click web page opens
		Application.OpenURL ("https://www.facebook.com/examplestudio?fref=ts");
	}
}
