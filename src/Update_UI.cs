using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the screen HUD in step with Player_Stats every frame. On Player_Master's item pickup
/// event, it spawns two floating numbers showing the ammo and stamina gained. It finds its overlay
/// canvas by itself, and subscribes on enable and unsubscribes on disable.
/// </summary>
public class Update_UI : MonoBehaviour
{
    public Text scoreText;
    public Image poopLeft;
    public Image staminaLeft;
    public GameObject outOfStaminaText;

    Player_Stats pStats;
    Player_Master pMaster;

    public GameObject hitScorePrefab;
    public Canvas scoreDisplayCanvas;

    private void OnEnable()
    {
        SetInitialReferences();
        pMaster.ItemPickupEvent += DisplayHitScores;
    }

    private void SetInitialReferences()
    {
        // Takes the first screen-space overlay canvas found; if there is none, the inspector value
        // stays.
        Canvas[] canvasesInScene = FindObjectsOfType<Canvas>();
        foreach(Canvas thisCanvas in canvasesInScene)
        {
            if(thisCanvas.renderMode == RenderMode.ScreenSpaceOverlay)
            {
                scoreDisplayCanvas = thisCanvas;
                break;
            }
        }
        pStats = Player_Stats.instance;
        pMaster = Player_Master.instance;
    }

    private void OnDisable()
    {
        pMaster.ItemPickupEvent -= DisplayHitScores;
    }

    private void DisplayHitScores(int staminaChange, int poopChange)
    {
        GameObject poopHitScore = Instantiate(hitScorePrefab, scoreDisplayCanvas.transform);
        // Each number starts 120 units to the right of its bar, in COLOR_POOP for ammo or
        // COLOR_BLUE for stamina, and rises through HitScoreBehavior.
        SetupHitScore(poopHitScore, poopChange, Constants.COLOR_POOP, poopLeft.transform.position + (Vector3.right * 120), true, Vector3.one);

        GameObject staminaHitScore = Instantiate(hitScorePrefab, scoreDisplayCanvas.transform);
        SetupHitScore(staminaHitScore, staminaChange, Constants.COLOR_BLUE, staminaLeft.transform.position + (Vector3.right * 120), true, Vector3.one);
    }

    private void SetupHitScore(GameObject hitScoreObject, int score, Color color, Vector3 spawnPosition, bool isMoving, Vector3 scale)
    {
        hitScoreObject.GetComponent<Text>().text = score.ToString();
        hitScoreObject.GetComponent<HitScoreBehavior>().moving = isMoving;
        hitScoreObject.transform.position = spawnPosition;
        hitScoreObject.GetComponent<Text>().color = color;
        hitScoreObject.GetComponent<RectTransform>().localScale = scale;
    }

    void Update()
    {
        scoreText.text = "score: " + pStats.currentScore;
        // Each bar is a fraction of a full value: 20 ammo or 100 stamina. Example: 10 ammo fills
        // half the bar, and 45 stamina fills 0.45 of it.
        poopLeft.fillAmount = pStats.poopLeft / 20f;
        staminaLeft.fillAmount = pStats.stamina / 100;

        // The warning shows only while stamina is at or below zero, which is when Player_Movement
        // uses its weakened values.
        if (pStats.stamina <=0)
        {
            outOfStaminaText.SetActive(true);
        }
        else
        {
            outOfStaminaText.SetActive(false);
        }
    }
}
