/*
 * Plays the attached particle system whenever the shared Player_Master instance raises its poop
 * event, subscribing while enabled and unsubscribing when disabled.
 */
using UnityEngine;


public class Player_Pooper : MonoBehaviour
{
	Player_Master pMaster;

    private void OnEnable()
    {
		// The reference must be set before subscribing, or pMaster would still be null.
		SetInitialReferences();
		pMaster.PlayerPoopEvent += new Player_Master.GeneralEventHandler(PlayPoopEffect);
    }

    private void OnDisable()
    {
		pMaster.PlayerPoopEvent -= new Player_Master.GeneralEventHandler(PlayPoopEffect);
	}

	//method(s) for calling by PlayerPoop
	private void PlayPoopEffect()
    {
		GetComponent<ParticleSystem>().Play();
	}

	private void SetInitialReferences()
    {
		pMaster = Player_Master.instance;
	}
}
