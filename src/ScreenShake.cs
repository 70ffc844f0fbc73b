/*
 * While the shared shake time stays positive, each frame moves the position randomly by up to
 * shakeAmount per axis and counts the shake time down.
 */
using UnityEngine;

//shakes the camera while shake lasts
public class ScreenShake : MonoBehaviour {
	public static float shake;
	public float shakeAmount = 0.3f;
	public float decreaseFactor = 1f;

	void Update () {
		if (shake > 0) {
			transform.position += new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), 0) * shakeAmount;
			shake -= Time.deltaTime * decreaseFactor;
		}
		else
			shake = 0f;
	}
}
