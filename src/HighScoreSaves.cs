/*
 * Keeps the high score table in PlayerPrefs as JSON under a single key and acts as a singleton
 * that survives scene changes. Every read deserializes a fresh HighScores object from the stored
 * string, and every change reserializes and saves the whole table, so callers never share a live
 * list. The table is seeded on first run with ten scores of 500. A new score gets in only by
 * beating the tenth entry, after which the table is sorted highest first and saved.
 */
using System.Collections.Generic;
using UnityEngine;

[DefaultExecutionOrder(-100)]
public class HighScoreSaves : MonoBehaviour
{
    /// <summary>
    /// Holds the seeded list only while InitializeHighScoreList runs; other reads and writes go
    /// through PlayerPrefs.
    /// </summary>
    List<HighScoreEntry> highScoreEntryList;
    List<Transform> highScoreEntryTransformList;
 
    public static HighScoreSaves instance;
       

    private void Awake()
    {
        // Unity's null check treats a destroyed object as false, so a copy in a later scene takes
        // over only once the previous instance is gone; otherwise the newcomer destroys its own
        // object.
        if (!instance)
            instance = this;
        else
            Destroy(gameObject);
        DontDestroyOnLoad(this);
        
        highScoreEntryTransformList = new List<Transform>();

        
        // GetInt returns 0 when the key is missing, so this branch runs only on the first launch
        // and seeds the table.
        if (PlayerPrefs.GetInt("FirstTimePlayed") == 0)
        {
            PlayerPrefs.SetInt("FirstTimePlayed", 1);
            InitializeHighScoreList();
        }
    }

    /// <summary>
    /// Zeroes every stored score and saves; the number of entries stays the same.
    /// </summary>
    private void ResetHighScores()
    {
        HighScores highScores = GetCurrentHighScores();

        for (int i = 0; i < highScores.highScoreEntryList.Count; i++)
        {
            highScores.highScoreEntryList[i].score = 0;
        }

        SetHighScores(highScores);
    }

    void InitializeHighScoreList()
    {
        int startScore = 500;

        highScoreEntryList = new List<HighScoreEntry>();
        // Ten entries are required because AddHighScoreEntry compares against index 9.
        for (int i = 0; i < 10; i++)
        {
            HighScoreEntry entryToAdd = new HighScoreEntry { score = startScore };
            highScoreEntryList.Add(entryToAdd);
        }

        HighScores highScores = new HighScores { highScoreEntryList = highScoreEntryList };

        SetHighScores(highScores);
    }

    public bool AddHighScoreEntry(int score)
    {
        HighScoreEntry highScoreEntry = new HighScoreEntry { score = score };

        HighScores highScores = GetCurrentHighScores();
       
        // A null result means no table could be read back, so one is seeded and read again before
        // the comparison.
        if (highScores == null)
        {
            InitializeHighScoreList();
            highScores = GetCurrentHighScores();
        }

        //replace lowest score
        if (score > highScores.highScoreEntryList[9].score)
        {
            // Example: with the table sorted highest first, a score of 800 against a tenth entry
            // of 500 takes that slot, and the sort then moves it to its rank. A tie at 500 is
            // rejected because the test is strictly greater.
            highScores.highScoreEntryList[9] = highScoreEntry;
        }
        else
        {
            print("score too low");
            // False tells the caller, such as Player_Hit, that the score did not make the table.
            return false;
        }

        //sort/set new high scores
        SortHighScores(highScores);
        SetHighScores(highScores);

        return true;
    }


    /// <summary>
    /// Sorts in place, highest first: every pair i, j over the whole list is compared and swapped
    /// when entry i is larger than entry j. Example: 1,3,2 becomes 3,1,2 on the i = 1 pass and
    /// 3,2,1 on the i = 2 pass.
    /// </summary>
    public void SortHighScores(HighScores highScores)
    {
        for (int i = 0; i < highScores.highScoreEntryList.Count; i++)
        {
            for (int j = 0; j < highScores.highScoreEntryList.Count; j++)
            {
                if (highScores.highScoreEntryList[i].score > highScores.highScoreEntryList[j].score)
                {
                    //swap
                    HighScoreEntry tempHighScoreEntry = highScores.highScoreEntryList[i];
                    highScores.highScoreEntryList[i] = highScores.highScoreEntryList[j];
                    highScores.highScoreEntryList[j] = tempHighScoreEntry;
                }
            }
        }
    }

    public HighScores GetCurrentHighScores()
    {
        // Each call deserializes a new object, so changes to it are lost unless they are passed to
        // SetHighScores.
        string jsonString = PlayerPrefs.GetString("highScoresTable");
        print(jsonString);
        HighScores highScores = JsonUtility.FromJson<HighScores>(jsonString);

        return highScores;        
    }

    public void SetHighScores(HighScores highScores)
    {
        string json = JsonUtility.ToJson(highScores);
        PlayerPrefs.SetString("highScoresTable", json);
        // Save writes the changed prefs to disk at once rather than waiting for the application to
        // exit.
        PlayerPrefs.Save();
    }
    /*
     * Represents a single high score entry
     * */
    [System.Serializable]
    public class HighScoreEntry
    {
        public int score;
    }
    /// <summary>
    /// A top-level wrapper object is needed because JsonUtility cannot serialize a bare list.
    /// </summary>
    public class HighScores
    {
        public List<HighScoreEntry> highScoreEntryList;
    }

}
