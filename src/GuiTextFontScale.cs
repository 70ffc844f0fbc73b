using UnityEngine;

//class to size text fonts correct size
public class GuiTextFontScale : MonoBehaviour {
	private float refsize;
	public int FontSize;// font size from wich the scaling is done
	private int refX = 853;//X value from wich scaling is done
	private int refY = 480;//Y value from wich scaling is done

	void Start () {//scales correct font size based on sceens height and width
		// Scales with the square root of screen area against 853x480; for example, 1706x960 is
		// four times the area, so FontSize 20 becomes 40.
		refsize = Mathf.Sqrt((float)(Screen.width*Screen.height)/(float)(refX*refY))* FontSize;
		Debug.Log(refsize);
		GetComponent<GUIText>().fontSize = (int)refsize;
		
	}
	
}
