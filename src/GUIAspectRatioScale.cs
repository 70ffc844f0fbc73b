using UnityEngine;

//class to scale gUI based on aspect ratio aka the device the game is played on
public class GUIAspectRatioScale : MonoBehaviour {
	private Transform myTrans;
	public Vector2 scaleOnRatio1 = new Vector2(0.1f, 0.1f);
	private float widthHeightRatio;

	/// <summary>
	/// Re-evaluated every frame so resolution or orientation changes apply at once.
	/// </summary>
	void Update () {	
		myTrans = transform;
		SetScale();
	}
	void SetScale()
	{
		widthHeightRatio = (float)Screen.width / (float)Screen.height;
		// Only y follows the ratio; for example, 16:9 gives 1.78 * 0.1 = 0.178 while x stays 0.1.
		myTrans.localScale = new Vector3(scaleOnRatio1.x , widthHeightRatio * scaleOnRatio1.y , 1);
	}
}
