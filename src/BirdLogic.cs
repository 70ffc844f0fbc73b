/*
 * Flies a bird left at a fixed speed until Struck is called. Struck shakes the screen, spawns a
 * lightning animation beside the bird and knocks the bird back, spinning, under physics. The bird
 * also destroys itself once it is more than 50 units behind the Aura-tagged object.
 */
using UnityEngine;
using System.Collections;

public class BirdLogic : MonoBehaviour {

    public Transform player;
    public float YposOffset;
    public GameObject Lightning;
    public bool struck;
    public Animator anim;

    private Rigidbody2D rigidB;
    private Transform transformOfObject;

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Aura").transform;
        transformOfObject = gameObject.GetComponent<Transform>();
        rigidB = gameObject.GetComponent<Rigidbody2D>();       
    }

    void Update()
    {
        if (!struck)
        {
            rigidB.velocity = new Vector2(-10, 0);
        }

        // A positive x difference means the bird is to the left of the tracked object.
        if ((player.position - transformOfObject.position).x > 50)
        {
            Destroy(gameObject);
        }
    }

    public void Struck()
    {
        struck = true;
        StartCoroutine("StartLightning");
    }

    IEnumerator StartLightning()
    {
        ScreenShake.shake = 0.3f;

        Vector3 animationPos = new Vector3(transformOfObject.position.x + 1.0f, transformOfObject.position.y + YposOffset, 0);

        GameObject tempLightning = Instantiate(Lightning, animationPos, Quaternion.identity) as GameObject;
        tempLightning.GetComponent<Animator>().SetTrigger("struck");

        // Turning off kinematic mode lets the following force and torque move the body.
        rigidB.isKinematic = false; 

        collider2D.enabled = false;
        rigidB.AddForce(new Vector2(2000f, 50f));
        rigidbody2D.AddTorque(1000f);

        yield return new WaitForSeconds(0.5f);

        Destroy(tempLightning);
        // The lightning is removed after half a second, and the bird five seconds after that.
        Destroy(gameObject, 5);
    }
}
