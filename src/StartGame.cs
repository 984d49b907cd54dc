/*
 * Starts a run from this scene when Return is pressed, unfreezing time first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class StartGame : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            Time.timeScale = 1;
            SceneManager.LoadScene("Play");
        }

    }
}
