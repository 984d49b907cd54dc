using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Ends the run when Player_Master raises its player-hit event. Time freezes and the score is
/// offered to the high score table. The game over panel shows unless the score got in; in that case
/// a message shows and the high score scene loads after two real seconds.
/// </summary>
public class Player_Hit : MonoBehaviour
{
    public GameObject gameOverPanel;
    public Text highScoreText;

    Player_Master pMaster;
    HighScoreSaves highScoreSave;

    Player_Stats pStats;

    bool newHighScore;

    private void OnEnable() 
    {
        SetInitialReferences();
        pMaster.PlayerHitEvent += CallGameOver;
    }

    private void OnDisable()
    {
        pMaster.PlayerHitEvent -= CallGameOver;
    }

    private void SetInitialReferences()
    {
        // Uses the Player_Master on this same object, so this component must sit beside it.
        pMaster = GetComponent<Player_Master>();
        highScoreSave = HighScoreSaves.instance;
        pStats = Player_Stats.instance;
    }

    private void CallGameOver()
    {
        Time.timeScale = 0;

        if (highScoreSave.AddHighScoreEntry(pStats.currentScore))
        {
            // Example: a score of 800 against a lowest saved score of 500 is accepted and shows
            // "New highscore of 800!".
            highScoreText.text = "New highscore of " + pStats.currentScore.ToString() + "!";
            highScoreText.enabled = true;
            newHighScore = true;
        }

        if (!newHighScore)
        {
            gameOverPanel.SetActive(true);
        }
        else
        {
            StartCoroutine(LoadNewSceneWithDelay("HiScores", 2.0f));
        }
        
    }

    IEnumerator LoadNewSceneWithDelay(string sceneToLoad , float timeDelay)
    {
        // A realtime wait is needed because a scaled wait would never finish with timeScale at 0.
        // The scale is restored before loading because it persists across scenes.
        yield return new WaitForSecondsRealtime(timeDelay);
        Time.timeScale = 1;
        SceneManager.LoadScene(sceneToLoad);
    }
    
    private void Update() 
    {
    }
}
