/*
 * When the Aura-tagged object comes within 50 units horizontally, this decides once, with even
 * odds, whether to spawn komodo here.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {
	private float distance;
	public Transform player;
	public GameObject komodo;
	private bool helper = true;
	private bool stop;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Aura").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// stop stays true after the first approach, so the roll happens only once.
		if (stop == false) {
			distance = Mathf.Abs(transform.position.x - player.position.x);
			if (distance < 50){
				stop = true;
				Debug.Log ("stoppi true");
				// The integer range is 1 to 100, and values 1 to 50 pass, which is a 50% chance.
				if(Random.Range(1,101) < 51){
					spawn();
				}
			}
		}
	}

	private void spawn(){
		Debug.Log ("dslkfjsaldkfj");
		Instantiate (komodo, transform.position, Quaternion.identity);
	}
}
