using UnityEngine;

/// <summary>
/// Turns this frame's keys into five flags and passes them to Player_Movement on every Update. The
/// flags are cleared first, so a released key reads as false.
/// </summary>
public class Player_Input : MonoBehaviour
{
    bool moveUp;
    bool moveDown;
    bool poop;
    bool moveForward;
    bool moveBack;

    Player_Movement movement;

    void Start()
    {
        movement = GetComponent<Player_Movement>();
    }

    void Update()
    {
        ResetBools();

        // GetAxisRaw skips smoothing, and the exact comparisons with 1 and -1 mean only a full
        // press counts.
        if (Input.GetAxisRaw("Horizontal") == 1)
        {
            moveForward = true;
        }

        if (Input.GetAxisRaw("Horizontal") == -1)
        {
            moveBack = true;
        }

        if (Input.GetAxisRaw("Vertical") == 1)
        {
            moveUp = true;
        }

        if (Input.GetAxisRaw("Vertical") == -1)
        {
            moveDown = true;
        }

        // GetKeyDown is true only on the frame of the press, so one press asks for one poop.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            poop = true;
        }


        movement.MoveInput(moveUp, moveDown, poop, moveForward, moveBack);
    }

    private void ResetBools()
    {
        moveUp = false;
        moveDown = false;
        poop = false;
        moveBack = false;
        moveForward = false;
    }
    
}
