using UnityEngine;

//removes a drawn object when its countdown runs out
public class SelfDestruct : MonoBehaviour {
	private int countDown;

	public void startInvoke(){//counts down once a second
		InvokeRepeating ("tick", 1f, 1f);
	}

	public void startCountDown(int seconds){
		countDown = seconds;
	}

	void tick(){
		countDown--;
		if (countDown <= 0) {
			Destroy (gameObject);
		}
	}
}
