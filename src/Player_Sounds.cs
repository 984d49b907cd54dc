/*
 * Plays gull sounds in response to events from the Player_Master on the same GameObject, and runs
 * a looping coroutine that sometimes caws. Handlers are added in OnEnable and removed in
 * OnDisable. A poop plays a random clip and then the laugh, while a hit stops the caw, plays the
 * hurt clip and restarts the caw.
 */
using System.Collections;
using UnityEngine;

public class Player_Sounds : MonoBehaviour
{
	public AudioSource gullCaw;
	public AudioSource[] poopSounds;
	public AudioSource gullLaugh;
	public AudioSource gullhurt;
	Player_Master pMaster;

	private void OnEnable()
	{
		SetInitialReferences();
		//subscribe to events for pooper call backs
		pMaster.PlayerHitEvent += new Player_Master.GeneralEventHandler(PlayHurtEffect);
		pMaster.PoopHitScoreEvent += new Player_Master.GeneralEventHandler(PlayGullLaugh);
		pMaster.PlayerPoopEvent += new Player_Master.GeneralEventHandler(PlayFartSound);
	}

	private void OnDisable()
	{
		//unsubscribe from events for pooper call backs
		pMaster.PlayerHitEvent -= new Player_Master.GeneralEventHandler(PlayHurtEffect);
		pMaster.PoopHitScoreEvent -= new Player_Master.GeneralEventHandler(PlayGullLaugh);
		pMaster.PlayerPoopEvent -= new Player_Master.GeneralEventHandler(PlayFartSound);
	}

	void PlayFartSound()
	{
		// Integer Random.Range excludes its maximum, so with three clips rand is 0, 1 or 2.
		int rand = Random.Range(0, poopSounds.Length);
		poopSounds[rand].Play();
		PlayGullLaugh();
	}

    void PlayGullLaugh()
    {
		// Stopping the caw first keeps it from playing under the laugh.
		gullCaw.Stop();
		gullLaugh.Play();
	}

    void PlayHurtEffect()
	{
		gullCaw.Stop();
		gullhurt.Play();
		gullCaw.Play();
	}

    private void SetInitialReferences()
	{
		pMaster = GetComponent<Player_Master>();
		StartCoroutine(PlayCawRandomly());
	}

	IEnumerator PlayCawRandomly()
	{
		while(true)
		{
			yield return new WaitForSeconds(5);
			// The integer range gives 1 to 99, so only 91 to 99 pass: about a 9-in-99 chance of a
			// caw every five seconds.
			var chance = Random.Range(1, 100);
			if(chance > 90)
			{
				gullCaw.Stop();
				gullCaw.Play();
			}
		}
	}

}
