/*
 * Shows the instruction panel on Submit input or through OpenInstructions.
 */
using UnityEngine;
public class InstructionsDisplay : MonoBehaviour
{
    public GameObject instructionPanel;

    private void Update()
    {
        // GetAxis is smoothed, so the panel opens only once Submit has fully ramped to 1.
        if(Input.GetAxis("Submit") == 1 && !instructionPanel.activeSelf)
        {
            OpenInstructions();
        }

    }

    public void OpenInstructions()
    {
        instructionPanel.SetActive(true);
    }
}
