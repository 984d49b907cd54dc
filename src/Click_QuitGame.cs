/*
 * Button handler that closes the application through Application.Quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Click_QuitGame : MonoBehaviour
{
    public void QuitGame()
    {
        Application.Quit();
    }
}
