/*
 * Sets up the car pool on Awake, keeps this object 300 units ahead of the player on z, and can
 * activate every spawner in spawnCars.
 */
using UnityEngine;

public class SpawnParent : MonoBehaviour {

    [HideInInspector]
    public GameObject play;
    public GameObject[] spawnCars;

    void Awake()
    {
        PoolManager.Instance.InitAllPool();
        // Replaces the active-car list with an empty one.
        PoolManager.Instance.carAIactive = new System.Collections.Generic.List<GameObject>();
    }

	// Update is called once per frame
	void Update () {
        transform.position = new Vector3(transform.position.x, transform.position.y, play.transform.position.z + 300.0f);
	}

    public void SpawnCar()
    {
        for (int i = 0; i < spawnCars.Length; i++)
        {
            spawnCars[i].SetActive(true);
        }
    }
}
