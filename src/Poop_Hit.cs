/*
 * Drives one dropped poop from flight to cleanup. OnHitEvent runs on impact and plays the splash
 * effect and sound. Hitting anything not tagged Road raises the score event, freezes the body and
 * parents it to the target, while a Road hit hides the mesh. Update destroys the object once a
 * started effect has finished, and it also starts the effect if the poop falls below y -20.5
 * without sticking.
 */
using UnityEngine;

public class Poop_Hit : MonoBehaviour
{
    ParticleSystem poopHitEffect;
    Rigidbody rb;
    MeshRenderer poopGrafx;
    Player_Master pMaster;
    AudioSource splat;
    bool particleSystemStarted;

	private void OnEnable()
	{
        SetInitialReferences();
	}

	private void SetInitialReferences()
	{
        poopHitEffect = GetComponent<ParticleSystem>();
        rb = GetComponent<Rigidbody>();
        poopGrafx = GetComponentInChildren<MeshRenderer>();
        pMaster = Player_Master.instance;
        splat = GetComponent<AudioSource>();
    }

	private void Update()
	{
        if (particleSystemStarted)
        {
            if (!poopHitEffect.IsAlive())
            {
                Destroy(gameObject);
            }
        }

        // isKinematic stays false unless the poop stuck to a target, and the flag keeps the effect
        // from restarting every frame.
        if (transform.position.y < -20.5f && rb.isKinematic == false && !particleSystemStarted)
        {
            poopHitEffect.Play();
            poopGrafx.enabled = false;
            particleSystemStarted = true;
        }

	}

    public void OnHitEvent(Transform whatItHit)
    {
        poopHitEffect.Play();
        splat.Play();
        particleSystemStarted = true;
        if (!whatItHit.CompareTag("Road"))
        {
            pMaster.CallPoopHitScoreEvent();
            rb.isKinematic = true;
            transform.parent = whatItHit;
        }
        else
        {
            poopGrafx.enabled = false;
        }
    }
}
