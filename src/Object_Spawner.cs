using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs an endless coroutine that clones a random prefab, either at a fixed spot or at a random
/// height, and then waits a random scaled-time delay before the next clone.
/// </summary>
public class Object_Spawner : MonoBehaviour
{
    public GameObject[] prefabsToSpawn;
    public float spawnRate = 2;
    float timeToSpawn;
    public Vector3 spawnLocation;
    public Vector3 spawnRotation;
    public bool randomHeight;

    public float randomyLow = -20.6f;
    public float randomYHi = 25;


    void Start()
    {
        StartCoroutine(SpawnObjects());
    }

    void Update()
    {
    }

    IEnumerator SpawnObjects()
    {
        while (true)
        {
            if (randomHeight)
            {
                // This overwrites the y of the public spawnLocation in place, so each spawn takes
                // a fresh height between randomyLow and randomYHi.
                spawnLocation.y = Random.Range(randomyLow, randomYHi);
            }
            // The integer Range excludes its upper bound, so any index from 0 to Length - 1 can be
            // picked.
            GameObject spawnedObject = Instantiate(prefabsToSpawn[Random.Range(0, prefabsToSpawn.Length)], spawnLocation, Quaternion.Euler(spawnRotation));

            Obstacle_Scroller spawnedObScroller = spawnedObject.GetComponent<Obstacle_Scroller>();
            
            if (!randomHeight)
            {
                // Without random height, the placement stored on the prefab's own
                // Obstacle_Scroller is used, so such prefabs need that component.
                spawnedObject.transform.SetPositionAndRotation(spawnedObScroller.spawnLocation, Quaternion.Euler(spawnedObScroller.spawnRotation));
            }
            
            // This uses the float overload: with spawnRate 2 the wait is 1 to 2 seconds, and
            // scaled time stops spawning while timeScale is 0.
            yield return new WaitForSeconds(Random.Range(1 , spawnRate));
        }
    }
}
