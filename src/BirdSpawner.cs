/*
 * After a five-second delay, spawns a bird ahead of the Aura-tagged object at a random height,
 * then another every 7 to 13 seconds until the birdsToSpawn count runs out.
 */
using UnityEngine;
using System.Collections;

public class BirdSpawner : MonoBehaviour {

    public GameObject bird;
    public Transform player;
    public float distance;
    
    public bool isSpawn;
    bool helper;
    public int min;
    public int max;

    [Range(1, 100)]
    public float distanceToSpawnX;
    public float birdSpeed;
    public int birdsToSpawn;
    
	void Start () {
        player = GameObject.FindGameObjectWithTag("Aura").transform;
        StartCoroutine(Spawn());
    }

    IEnumerator Spawn()
    {
        float timer = 5;
               
        // The delay counts down each frame by Time.deltaTime.
        while (timer >= 0.0f)
        {
            yield return 0;
            timer -= Time.deltaTime;
        }
        
       // The integer overload of Random.Range excludes max, so heights run from min to max minus
       // one.
       Instantiate(bird, new Vector3(player.position.x + distanceToSpawnX, Random.Range(min, max), 0),
                Quaternion.Euler(new Vector3(0, 0, 0)));
        
        while (true)
        {
            float randomWait = Random.Range(7, 14);
            yield return new WaitForSeconds(randomWait);

            Instantiate(bird, new Vector3(player.position.x + distanceToSpawnX, Random.Range(min, max), 0),
                Quaternion.Euler(new Vector3(0, 0, 0)));

            // The first bird is not counted, so birdsToSpawn of 3 gives four birds in all, and 0
            // or less still gives two.
            birdsToSpawn--;

            if (birdsToSpawn <= 0)
                break;
        }
    }
	
	
}
