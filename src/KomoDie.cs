/*
 * Destroys this object's whole root hierarchy when a Player-tagged collider enters its trigger.
 */
using UnityEngine;
public class KomoDie : MonoBehaviour {
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
           Destroy(transform.root.gameObject);
        }
    }
}
