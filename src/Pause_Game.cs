/*
 * Pauses the run on the P key or through PauseGame. It raises the shared paused flag that
 * Player_Movement checks, shows the pause panel and sets timeScale to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause_Game : MonoBehaviour
{
    private Player_Master pMaster;
    public GameObject pausePanel;

    private void OnEnable()
    {
        pMaster = Player_Master.instance; 
    }

    private void Update()
    {
        // GetKey fires on every frame the key is held, and repeated calls only set the same state
        // again.
        if (Input.GetKey(KeyCode.P))
        {
            PauseGame();
        }
    }

    public void PauseGame()
    {
        pMaster.gamePaused = true;
        pausePanel.SetActive(true);
        Time.timeScale = 0;
    }
}
