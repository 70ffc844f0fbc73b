using UnityEngine;

//brings a fresh drawing object when the previous stroke is finished
public class objectCreator : MonoBehaviour {
	public static bool timeIsNigh;
	public GameObject drawingObject;

	void Start () {//static flag outlives the scene
		timeIsNigh = false;
	}

	void Update () {
		if (timeIsNigh) {
			timeIsNigh = false;
			Instantiate (drawingObject);
		}
	}
}
