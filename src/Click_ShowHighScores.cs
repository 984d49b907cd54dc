/*
 * Button handler that loads the scene showing the saved high score table.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Click_ShowHighScores : MonoBehaviour
{
    public void OnClickShowHiScores()
    {
        SceneManager.LoadScene("HiScores");
    }
}
