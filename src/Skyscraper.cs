using UnityEngine;

public class Skyscraper : MonoBehaviour
{
        // Start is called before the first frame update
        void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
		// Buildings are removed once they pass x -25, the opposite side from the spawn at x 26.
		if (transform.position.x < -25)
		{
			Destroy(gameObject);
		}
		else
		{
			// Speed is shared and static, so every building speeds up together.
			transform.Translate(-SkyscraperSpawner.speed * Time.deltaTime, 0, 0);
		}
	}
}
