/*
 * Moves the object left or right at 5 units per second, with the sign of its x scale choosing the
 * direction. Update moves it and records its local position. Every 0.75 seconds, checkTurnAround
 * compares that position with the last stored point and mirrors the x scale when the object has
 * barely moved.
 */
using UnityEngine;
public class Komodo : MonoBehaviour {
    private Vector3 komodoLocation, tempLocation;

    public float distance;

    bool truth;

    // Use this for initialization
    void Start () {
        InvokeRepeating("checkTurnAround", 0f, 0.75f);
    }

    // Update is called once per frame
    void Update () {
        if (transform.localScale.x > 0f){
            transform.Translate(-5 * Time.deltaTime, 0, 0);
        }
        else{
            transform.Translate(5 * Time.deltaTime, 0, 0);
        }
        
        komodoLocation = transform.localPosition;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.gameObject.tag == "Player")
        {
            // Touching either the player or the Aura sets GameManager.ended.
            GameManager.ended = true;
            
        }
        if (coll.gameObject.tag == "Aura")
        {
            GameManager.ended = true;
            
        }
    }

    void checkTurnAround(){

        // This sums the x and y gaps: with distance 0.5, a 0.3 move flips the object, and
        // tempLocation keeps the older point.
        if(Mathf.Abs(komodoLocation.x - tempLocation.x) +
            Mathf.Abs(komodoLocation.y - tempLocation.y) < distance){
            transform.localScale = new Vector3(-1f * transform.localScale.x,
                                        transform.localScale.y,
                                        transform.localScale.z);

        }
        else{
            tempLocation = komodoLocation;

        }

    }
}
