/*
 * While the game is running, turns a particle system's emission on for timerLimit seconds whenever
 * the static Moving.boostiFx flag is set. When the time is up it clears the flag and resets its
 * timer.
 */
using UnityEngine;

public class BoostEffectScript : MonoBehaviour {

    float timer;
    public ParticleSystem myParticle;
    public bool emit;
    public float timerLimit;

	// Use this for initialization
	void Start () {
        myParticle.enableEmission = false;
	}

    void EnableEmission()
    {
        if (Moving.boostiFx)
        {
            timer += Time.deltaTime;

            if (timer < timerLimit)
                emit = true;
            else
            {
                Moving.boostiFx = false;
                emit = false;
                timer = 0;
            }
        }
    }

    void Emit()
    {
        if (emit)
        {
            myParticle.enableEmission = true;
        }
        else
            myParticle.enableEmission = false;
    }

    void Update()
    {
        if (Moving.gameStarted)
        {
            // Emit runs before EnableEmission, so the particles follow the emit flag one frame
            // late.
            Emit();
            EnableEmission();
        }
    }
}
