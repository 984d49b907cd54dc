/*
 * Moves the player's Rigidbody from the input flags that Player_Input passes to MoveInput. Each
 * unpaused Update clamps x, applies a steady upward push, applies one velocity change per held
 * direction, raises flapping or not-flapping events, drops poop while ammo lasts, and then clears
 * the flags. Stamina in Player_Stats drains from up and forward input and from a coroutine every
 * 1.5 seconds. At zero stamina, antiGravity and force are set to 3 and 5 until stamina is above
 * zero again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player_Movement : MonoBehaviour
{
    public float force = 5;
    public float poopForce = 3;
    public float antiGravity = 7;
    

    bool Up;
    bool Down;
    bool pooping;
    bool forward;
    bool back;

    Rigidbody rb;
    /// <summary>
    /// Inspector values are saved at Start so DrainStamina can restore them once stamina is above
    /// zero.
    /// </summary>
    float startingAntiGravity;
    float startingForce;

    /// <summary>
    /// x is the left limit and y the right limit for the player's x position.
    /// </summary>
    public Vector2 playerXMinMax = new Vector2(-40, 40);

    public GameObject poopObject;
    public GameObject poopPlace;
    public GameObject poopParent;
    Vector3 poopPosition;

    Player_Master pMaster;
    Player_Stats pStats;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        pStats = Player_Stats.instance;
        pMaster = Player_Master.instance;

        startingAntiGravity = antiGravity;
        startingForce = force;
        StartCoroutine(StaminaDrain());
    }

    private void Update()
    {
        // While paused nothing here runs, including the clearing of the flags.
        if (!pMaster.gamePaused)
        {
            CheckIfPlayerOutOfBounds();
            poopPosition = poopPlace.transform.position;

            //constant force of gravity
            rb.AddForce(Vector3.up * antiGravity * Time.deltaTime, ForceMode.Impulse);

            if (Up)
            {
                // Scaling the velocity change by deltaTime makes the push per second independent
                // of frame rate.
                rb.AddForce(Vector3.up * force * Time.deltaTime, ForceMode.VelocityChange);
                pMaster.CallPlayerFlappingEvent();
                // This drain is applied per frame and so depends on frame rate: at 60 frames per
                // second, holding up costs 6 stamina a second.
                DrainStamina(.1f);
            }
            if (forward)
            {
                rb.AddForce(Vector3.right * force * Time.deltaTime, ForceMode.VelocityChange);
                DrainStamina(.1f);
                pMaster.CallPlayerFlappingEvent();
            }
            // Not-flapping is raised only when neither up nor forward is held; down and back never
            // count as flapping.
            if (!Up & !forward)
            {
                pMaster.CallPlayerNotFlappingEvent();
            }

            if (Down)
            {
                rb.AddForce(Vector3.up * -1 * force * Time.deltaTime, ForceMode.VelocityChange);
            }
            if (back)
            {
                rb.AddForce(Vector3.right * -1 * force * Time.deltaTime, ForceMode.VelocityChange);
            }

            if (pooping)
            {
                if (pStats.poopLeft > 0)
                {
                    pMaster.CallPlayerPoopEvent();                   
                    // The poop is spawned at the poopPlace position read earlier this frame and is
                    // parented under poopParent.
                    GameObject thePoop = Instantiate(poopObject, poopPosition, Quaternion.identity, poopParent.transform);
                    thePoop.GetComponent<Rigidbody>().AddForce(Vector3.up * -1 * poopForce, ForceMode.Impulse);
                    pStats.poopLeft -= 1;
                }
                else
                {
                    print("can't poop, out of ammo");
                }
            }

            // Clearing here means each MoveInput call is acted on at most once.
            ResetBools();
        }


    }

    private void CheckIfPlayerOutOfBounds()
    {
        if (pMaster.transform.position.x > playerXMinMax.y)
        {
            // Clamping also sets z to 0.
            pMaster.transform.position = new Vector3(playerXMinMax.y, pMaster.transform.position.y, 0);
        }

        if (pMaster.transform.position.x < playerXMinMax.x)
        {
            pMaster.transform.position = new Vector3(playerXMinMax.x, pMaster.transform.position.y, 0);
        }
    }

    private void DrainStamina(float amount)
    {
        // The weakened or the starting values are chosen on every call, so after a refill the
        // starting values return only at the next drain. Example: at 0.05 stamina a 0.1 drain
        // gives 0 and antiGravity 3; a pickup then adds stamina, and the next drain restores the
        // starting antiGravity.
        pStats.stamina -= amount;
        if (pStats.stamina <= 0)
        {
            pStats.stamina = 0;
            antiGravity = 3;
            force = 5;            
        }
        else
        {
            antiGravity = startingAntiGravity;
            force = startingForce;            
        }        
    }

    IEnumerator StaminaDrain() 
    {
        while (true)
        {
            // This is a scaled wait, so the drain stops while timeScale is 0; one point per 1.5
            // seconds is 40 per minute.
            yield return new WaitForSeconds(1.5f);
            DrainStamina(1);
        }
    }
  

    public void MoveInput(bool moveUp, bool moveDown, bool poop, bool moveForward, bool moveBack)
    {
        Up = moveUp;
        Down = moveDown;
        pooping = poop;
        forward = moveForward;
        back = moveBack;
    }

    private void ResetBools()
    {
        Up = false;
        Down = false;
        pooping = false;
        forward = false;
        back = false;
    }



}
