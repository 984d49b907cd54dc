/*
 * Destroys its object two scaled seconds after it starts.
 */
using UnityEngine;

public class Pickup_Effect : MonoBehaviour
{
    private void Start()
    {
        Destroy(gameObject, 2);   
    }
}
