/*
 * Resume button handler that undoes Pause_Game: it clears the shared paused flag on Player_Master,
 * hides the pause panel and sets time back to normal speed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Click_Unpause : MonoBehaviour
{
    public GameObject pauseScreen;

    private Player_Master pMaster;


    private void Start()
    {
        pMaster = Player_Master.instance;
    }

    public void OnClickUnpause()
    {
        pMaster.gamePaused = false;
        pauseScreen.SetActive(false);
        Time.timeScale = 1;
    }
}
