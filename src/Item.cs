using UnityEngine;

/// <summary>
/// A spinning pickup that gives stamina and ammo on contact with the Player tag.
/// </summary>
public class Item : MonoBehaviour
{
    public string name;
    public int staminaValue;
    public int poopAmmo;

    private Player_Stats pStats;

    private ParticleSystem pickupEffect;
    public GameObject itemGrafx;
    private AudioSource pickUpSound;

    Player_Master pMaster;

    private void Start()
    {
        pMaster = Player_Master.instance;
        pStats = Player_Stats.instance;
        pickupEffect = GetComponent<ParticleSystem>();
        pickUpSound = GetComponent<AudioSource>();
    }

    private void Update()
    {
        transform.Rotate(Vector3.up * -360 * Time.deltaTime);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The event is raised first so the UI labels show the change amounts.
            pMaster.CallItemPickupEvent(staminaValue, poopAmmo);
            
            pStats.StaminaChange(staminaValue);
            pStats.PoopAmmoChange(poopAmmo);
            // Hides only the graphics, so the sound and particles can still play, and turns off the
            // trigger so the item is taken once.
            itemGrafx.SetActive(false);
            GetComponent<Collider>().enabled = false;
            pickUpSound.Play();
            pickupEffect.Play();
        }
    }
}
