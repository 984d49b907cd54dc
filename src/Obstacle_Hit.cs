using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Handles collisions on an obstacle. Touching the player raises the player-hit event through
/// Player_Master. A poop hit can add scoreValue to the score and show a red floating number at the
/// contact point, and it always hands the obstacle's transform to the poop's Poop_Hit.
/// </summary>
public class Obstacle_Hit : MonoBehaviour
{
    Collider gameObjectCollider;
    public bool worthPoints;
    public int scoreValue;
    Player_Master pMaster;
    Player_Stats pStats;

    public GameObject hitScoreText;
    public Canvas worldSpaceCanvas;

    private void Start() 
    {       
        SetInitialReferences();
    }

    private void SetInitialReferences()
    {
        gameObjectCollider = GetComponent<Collider>();

        // Takes the first world-space canvas found and replaces any inspector value; if there is
        // none, the inspector value stays.
        Canvas[] canvasesInScene = FindObjectsOfType<Canvas>();
        foreach (Canvas thisCanvas in canvasesInScene)
        {
            if (thisCanvas.renderMode == RenderMode.WorldSpace)
            {
                worldSpaceCanvas = thisCanvas;
                break;
            }
        }

        pMaster = Player_Master.instance;
        pStats = Player_Stats.instance;       
    }

    private void OnCollisionEnter(Collision collision)
    {
        print("collision triggered");
        if (collision.collider.gameObject.transform.CompareTag("Player"))
        {
            // Player_Hit listens to this event and ends the run.
            Player_Master.instance.CallPlayerHitEvent();
        }

        if (collision.collider.gameObject.transform.CompareTag("Poop"))
        {
            if (worthPoints)
            {
                pStats.currentScore += scoreValue;
               
                // The label is parented to the world-space canvas so it can sit at a point in the
                // scene.
                GameObject hitScore = Instantiate(hitScoreText, worldSpaceCanvas.transform);
                hitScore.GetComponent<Text>().text = scoreValue.ToString();
                // GetContact(0) is the first contact point, so the label appears where the poop
                // struck.
                hitScore.transform.position = collision.GetContact(0).point;
                hitScore.GetComponent<Text>().color = Constants.COLOR_RED;
            }
            
            collision.collider.gameObject.GetComponent<Poop_Hit>().OnHitEvent(transform);
        }
    }

    
}
