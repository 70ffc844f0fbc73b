using UnityEngine;

public class ConsoleNamedKeyBugFix : MonoBehaviour {
	//drop this in each scene that does not have a default textfield
	void OnGUI()
	{
		string objectId = gameObject.GetHashCode().ToString();
		GUI.SetNextControlName(objectId);
		// The zero-size rect off screen keeps the field invisible while the named control is still
		// registered each pass.
		Rect myRect = new Rect(-10, -10, 0, 0);
		GUI.TextField(myRect, string.Empty, 0);	// workaround for a bug with named controls, this hidden textfield provides one
	}
}
