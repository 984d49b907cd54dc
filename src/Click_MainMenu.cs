/*
 * Button handler that returns to the title scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Click_MainMenu : MonoBehaviour
{
    void Update()
    {
        
    }

    public void OnClickGotoMainMenu()
    {
        // Time.timeScale is global and survives scene loads, so a run frozen by pause or game over
        // would stay frozen in the next scene without this reset.
        Time.timeScale = 1;
        SceneManager.LoadScene("Title Scene");
    }
}
