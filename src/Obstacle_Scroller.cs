using UnityEngine;

/// <summary>
/// Moves the object left at movementSpeed and destroys it once it passes x = -80.
/// </summary>
public class Obstacle_Scroller : MonoBehaviour
{
    public float movementSpeed = 10;

    //spawner System : Rather than spawning this object, it instead belongs to as a prefab in spawners, it is then set to the spawners location and rotation,
    // this allows an easier set-up of more complex objects
    public Vector3 spawnLocation;
    public Vector3 spawnRotation;
    //end


    private void Start() 
    {
    }

    private void Update() 
    {
        if (transform.position.x < -80)
        {
            Destroy(gameObject);
        }
        else
        {
            transform.Translate(-movementSpeed * Time.deltaTime, 0, 0);
        }
    }
}
