/*
 * Central event hub and singleton for the player: other scripts subscribe to its events and call
 * its Call methods, which raise an event only when it has listeners. It also holds gamePaused,
 * which Pause_Game and Click_Unpause set and Player_Movement reads. An earlier execution order
 * lets its Awake set instance before default-order scripts read it.
 */
using UnityEngine;


[DefaultExecutionOrder(-100)]
public class Player_Master : MonoBehaviour
{
    public delegate void GeneralEventHandler();
    public event GeneralEventHandler PlayerDiedEvent;
    public event GeneralEventHandler PlayerHitEvent;
    public event GeneralEventHandler PlayerFlappingEvent;
    public event GeneralEventHandler PlayerNotFlappingEvent;
    public event GeneralEventHandler PlayerPoopEvent;
    public event GeneralEventHandler PoopHitScoreEvent;
    public delegate void HitEventHandler(int staminaChange, int poopAmmoChange);
    /// <summary>
    /// Carries the stamina and ammo amounts of a picked-up item, which Update_UI shows as floating
    /// numbers.
    /// </summary>
    public event HitEventHandler ItemPickupEvent;
    public bool gamePaused;

    public static Player_Master instance;

    private void Awake()
    {
        // A destroyed instance tests false, so a new scene's master replaces the old one; any
        // extra master destroys its own object.
        if (!instance)
            instance = this;
        else
            Destroy(gameObject);
    }

    public void CallItemPickupEvent(int staminaChange, int poopAmmoChange)
    {
        if(ItemPickupEvent != null)
        {
            ItemPickupEvent(staminaChange, poopAmmoChange);
        }
    }
    public void CallPlayerDiedEvent()
    {
        if (PlayerDiedEvent != null)
        {
            PlayerDiedEvent();
        }
    }
    public void CallPoopHitScoreEvent()
    {
        if (PoopHitScoreEvent != null)
        {
            PoopHitScoreEvent();
        }
    }
    public void CallPlayerHitEvent()
    {
        if (PlayerHitEvent != null)
        {
            PlayerHitEvent();
        }
    }

    public void CallPlayerFlappingEvent()
    {
        if (PlayerFlappingEvent != null)
        {
            PlayerFlappingEvent();
        }
    }

    public void CallPlayerNotFlappingEvent()
    {
        if (PlayerNotFlappingEvent != null)
        {
            PlayerNotFlappingEvent();
        }
    }
    public void CallPlayerPoopEvent()
    {
        if (PlayerPoopEvent != null)
        {
            PlayerPoopEvent();
        }
    }   
}
