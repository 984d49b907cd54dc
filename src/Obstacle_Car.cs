/*
 * Plays the car's horn once per instance, on the first frame the player is below y = -15.
 */
using UnityEngine;

public class Obstacle_Car : MonoBehaviour
{
    AudioSource carHorn;
    Player_Master pMaster;
    bool hornHasBeenHonked;
    
    private void OnEnable()
    {
        SetInitialReferences();
    }

    private void SetInitialReferences()
    {
        // The horn is the second AudioSource, so the object needs at least two.
        carHorn = GetComponents<AudioSource>()[1];
        pMaster = Player_Master.instance;
    }

    private void Update()
    {
        if(pMaster.transform.position.y < -15 && !hornHasBeenHonked)
        {
            carHorn.Play();
            hornHasBeenHonked = true;
        }
    }
}
