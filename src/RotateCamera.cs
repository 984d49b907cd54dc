/*
 * Spins its object -50 degrees per second about the y axis, independent of frame rate.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(0, -50 * Time.deltaTime, 0);
    }
}
