using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the high score screen when it wakes. It finds the container and the hidden template row
/// by child name, reads the saved table from the HighScoreSaves singleton, sorts it highest first
/// and clones the template once per entry. The list of created rows also serves as the counter that
/// sets each row's position and rank.
/// </summary>
public class Display_HiScores : MonoBehaviour
{
    private Transform entryContainer;
    private Transform entryTemplate;
    HighScoreSaves hiScoreSaves;

    private List<Transform> highScoreEntryTransformList;

    private void Awake()
    {
        // HighScoreSaves has an earlier execution order, so its instance is expected to be set
        // before this Awake reads it.
        hiScoreSaves = HighScoreSaves.instance;

        entryContainer = transform.Find("highScoreEntryContainer");
        entryTemplate = entryContainer.Find("highScoreEntryTemplate");
        // The template is only a pattern to clone; hiding it keeps it off the table, and each
        // clone is switched on by itself.
        entryTemplate.gameObject.SetActive(false);

        highScoreEntryTransformList = new List<Transform>();
        DisplayHighScoreTable();
    }

    private void DisplayHighScoreTable()
    {
        HighScoreSaves.HighScores highScores = hiScoreSaves.GetCurrentHighScores();
        // Sorting changes only this loaded copy; nothing is saved back from this screen.
        hiScoreSaves.SortHighScores(highScores);
        foreach (HighScoreSaves.HighScoreEntry highScoreEntry in highScores.highScoreEntryList)
        {
            CreateHighScoreEntryTransform(highScoreEntry, entryContainer, highScoreEntryTransformList);
        }
    }

    private void CreateHighScoreEntryTransform(HighScoreSaves.HighScoreEntry highScoreEntry, Transform container, List<Transform> transformList)
    {
        float templateHeight = 65f;
        Transform entryTransform = Instantiate(entryTemplate, container);
        RectTransform entryRectTransform = entryTransform.GetComponent<RectTransform>();
        // Rows stack downward 65 units apart: the third row, with two rows already in the list,
        // goes to y = -130.
        entryRectTransform.anchoredPosition = new Vector2(0, -templateHeight * transformList.Count);
        entryTransform.gameObject.SetActive(true);

        int rank = transformList.Count + 1;

        string addSuffix;
        // Ranks 1 to 3 get their own suffixes and every other rank takes "th", so rank 4 becomes
        // "4th".
        switch (rank)
        {
            default:
                addSuffix = rank + "th"; break;
            case 1:
                addSuffix = "1st"; break;
            case 2:
                addSuffix = "2nd"; break;
            case 3:
                addSuffix = "3rd"; break;
        }
        entryTransform.Find("posText").GetComponent<Text>().text = addSuffix;

        int score = highScoreEntry.score;
        entryTransform.Find("scoreText").GetComponent<Text>().text = score.ToString();

        // Adding last matters, because the list's count before this line gave this row's rank and
        // offset.
        transformList.Add(entryTransform);
    }
}
