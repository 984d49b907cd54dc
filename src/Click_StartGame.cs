/*
 * Button handler that unfreezes time and loads the play scene, starting a new run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Click_StartGame : MonoBehaviour
{
    public void StartOver()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Play");
    }

}
