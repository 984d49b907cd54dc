/*
 * Spawns a random skyscraper prefab at x 26 every one to four seconds and raises the static speed
 * that moving skyscrapers read.
 */
using UnityEngine;
using System.Collections;

public class SkyscraperSpawner : MonoBehaviour
{
	public GameObject[] prefabs;

	public static float speed = 10f;
    void Start()
    {
		speed = 10f;
		StartCoroutine(SpawnSkyscrapers());
    }

    void Update()
    {

    }

	IEnumerator SpawnSkyscrapers()
	{
		while (true)
		{
			Instantiate(prefabs[Random.Range(0, prefabs.Length)], new Vector3(26, Random.Range(-20, -12), 11), Quaternion.Euler(-90, 0, 0));
			// Range(1, 4) yields 1, 2 or 3, so speed rises by one on about a third of spawns.
			if(Random.Range(1, 4) == 1)
			{
				speed += 1;
			}
			// The integer range gives whole waits of 1 to 4 seconds.
			yield return new WaitForSeconds(Random.Range(1, 5));
		}
	}
}
