/*
 * Holds the player's poop ammo, stamina and score as a singleton. DefaultExecutionOrder(-100) runs
 * its Awake before scripts with the default order, and any later copy destroys its own GameObject.
 */
using UnityEngine;

[DefaultExecutionOrder(-100)]
public class Player_Stats : MonoBehaviour
{

    int maxPoop = 20, maxStamina = 100;

    public int poopLeft = 20;
    public float stamina = 100;
    public int currentScore = 0;

    public static Player_Stats instance;

	private void Awake()
	{
        if (!instance)
        { 
            instance = this;
        }
        else
            Destroy(gameObject);
	}

	public void StaminaChange(int staminaValue)
    {
        // Only the upper limit is clamped, so negative changes can take stamina below zero.
        stamina += staminaValue;
        if (stamina > maxStamina)
        {
            stamina = maxStamina;
        }
    }

    public void PoopAmmoChange(int poopAmmo)
    {
        poopLeft += poopAmmo;
        if (poopLeft > maxPoop)
        {
            poopLeft = maxPoop;
        }
    }
}
