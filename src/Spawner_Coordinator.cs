using UnityEngine;

/// <summary>
/// Steps the game through four levels as the score grows. Each frame it checks only the next
/// threshold, and on crossing it leaves just the spawner at that level's index active. Levels only
/// advance, and Level_3 is final.
/// </summary>
public class Spawner_Coordinator : MonoBehaviour
{
    public GameObject[] SpawnerObjects;

    public int level1Score = 500;
    public int level2Score = 1500;
    public int level3Score = 3500;

    public enum CurrentLevel { Base, Level_1, Level_2, Level_3}
    CurrentLevel currentLevel = CurrentLevel.Base;

    private Player_Stats pStats;

    private void OnEnable()
    {
        pStats = Player_Stats.instance;
    }

    private void Update()
    {
        CheckIfLevelUp();
    }

    private bool CheckIfLevelUp()
    {
        // Only one level is gained per frame: a score of 1600 at Base moves to Level_1 on this
        // frame and to Level_2 on the next.
        switch (currentLevel)
        {
            case CurrentLevel.Base:
                // The test is strictly greater, so a score of exactly 500 is not enough.
                if (pStats.currentScore > level1Score)
                {
                    SetSpawner(1);
                    currentLevel = CurrentLevel.Level_1;
                    return true;
                }
                  
                break;
            case CurrentLevel.Level_1:
                if (pStats.currentScore > level2Score)
                {
                    SetSpawner(2);
                    currentLevel = CurrentLevel.Level_2;
                    return true;
                }
                break;
            case CurrentLevel.Level_2:
                if (pStats.currentScore > level3Score)
                {
                    SetSpawner(3);
                    currentLevel = CurrentLevel.Level_3;
                    return true; 
                }
                break;
            default: break;
        }
        return false;
    }

    private void SetSpawner(int spawnerIndex)
    {
        foreach(GameObject spawner in SpawnerObjects)
        {
            spawner.SetActive(false);
        }
        // SpawnerObjects needs at least four entries; indexes 1 to 3 match the levels, and index 0
        // is never switched on here.
        SpawnerObjects[spawnerIndex].SetActive(true);
    }
}
