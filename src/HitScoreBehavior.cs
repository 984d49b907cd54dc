/*
 * Floating score label that rises 14 units per second while moving is set, and destroys itself
 * when DestroyFromAnimation is called.
 */
using UnityEngine;

public class HitScoreBehavior : MonoBehaviour
{
    public bool moving = true;

    void Update()
    {
        if (moving)
        {
            transform.position += Vector3.up * 14 * Time.deltaTime;
        }
            
    }
    public void DestroyFromAnimation()
    {
        Destroy(gameObject);
    }
}
