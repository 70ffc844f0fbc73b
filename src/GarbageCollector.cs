/*
 * Forces a full garbage collection whenever an Aura-tagged collider enters this trigger.
 */
using UnityEngine;

public class GarbageCollector : MonoBehaviour {
    private void OnTriggerEnter2D(Collider2D col) {
        if(col.tag=="Aura")
            System.GC.Collect();        
    }
}
