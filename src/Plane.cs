/*
 * While engenOn is set, swaps the propeller for its blurred model and spins the blurred one 1000
 * degrees per second about x.
 */
using UnityEngine;

public class Plane : MonoBehaviour
{
    public GameObject prop;
    public GameObject propBlured;

    public bool engenOn;

    void Update()
    {
        if (engenOn)
        {
            prop.SetActive(false);
            propBlured.SetActive(true);
            propBlured.transform.Rotate(1000 * Time.deltaTime, 0, 0);
        }
        else 
        {
            prop.SetActive(true);
            propBlured.SetActive(false);
        }
    }
}
