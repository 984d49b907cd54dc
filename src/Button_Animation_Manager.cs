/*
 * Caches the Animator on this object at Start; its Update does nothing.
 */
using UnityEngine;

public class Button_Animation_Manager : MonoBehaviour
{
    Animator myAnim;

    private void Start()
    {
        myAnim = GetComponent<Animator>();
    }

    void Update()
    {
        
    }
}
