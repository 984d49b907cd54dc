/*
 * Drives the Flapping animator bool from Player_Master's two flapping events, subscribing on
 * enable and unsubscribing on disable so no handler outlives the component.
 */
using UnityEngine;

public class Player_Animations : MonoBehaviour
{
    Player_Master pMaster;
    Animator myAnim;

    private void OnEnable() 
    {        
        SetInitialReferences();

        // Player_Movement raises one of these two events on every unpaused frame, so the bool
        // follows the input frame by frame.
        pMaster.PlayerFlappingEvent += PlayFlapAnimation;
        pMaster.PlayerNotFlappingEvent += StopFlapAnimation;

    }

    private void OnDisable()
    {
        pMaster.PlayerFlappingEvent -= PlayFlapAnimation;
        pMaster.PlayerNotFlappingEvent -= StopFlapAnimation;
    }

    private void StopFlapAnimation()
    {
        myAnim.SetBool("Flapping", false);
    }

    private void SetInitialReferences()
    {
        myAnim = GetComponentInChildren<Animator>();
        
        pMaster = Player_Master.instance;
    }

    private void PlayFlapAnimation()
    {
        myAnim.SetBool("Flapping" , true);
    }
}
