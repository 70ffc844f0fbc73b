/*
 * Gathers the Rigidbody2D of each direct child at Awake. Explode hides the box sprite and releases
 * those pieces under physics, pushing each one away from the epicenter and spinning it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxExplosion : MonoBehaviour {

    public List<Rigidbody2D> childRigidbodies;
    public Transform epicenter;

    public float force;
    public SpriteRenderer box;

	// Use this for initialization
	void Awake () 
    {
        childRigidbodies = new List<Rigidbody2D>();
        foreach (Transform child in transform)
        {
            var childRigidbody = child.rigidbody2D;

            if (childRigidbody != null)
                childRigidbodies.Add(childRigidbody);
        }
	}

    public void Explode()
    {
        box.enabled = false;
        foreach (var childRigidBody in childRigidbodies)
        {
            var offsetVector = childRigidBody.transform.position - epicenter.position;

            childRigidBody.isKinematic = false;
            // The push grows with distance from the epicenter, so a piece twice as far gets twice
            // the force, and a piece on the epicenter gets none; the random factor runs from 200
            // to 999.
            childRigidBody.AddForce(offsetVector * Random.Range(200, 1000));
            childRigidBody.AddTorque(Random.Range(40, 100)); 
        }
    }
}
