/*
 * Places a pooled car at this spawner's position and rotation after a random delay, skipping
 * spawns while an AI-tagged collider stays inside its trigger.
 */
using UnityEngine;

public class SpawnCar : MonoBehaviour
{
    float timer;
    public float restime;
    public int[] strs;
    bool can = true;

    void Start()
    {
        restime = UnityEngine.Random.Range(2.0f, 6.0f);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer > restime && can)
        {
            // Caps active cars at 35; when the cap is hit, the timer still resets and a new delay
            // is drawn.
            if (PoolManager.Instance.carAIactive.Count < 35)
            {
                int randomCar = UnityEngine.Random.Range(0, strs.Length);
                // Keys are "CarAI" plus an index below strs.Length, e.g. CarAI0 to CarAI2 for
                // three entries.
                GameObject carObject = PoolManager.Instance.GetObject("CarAI" + randomCar);
                carObject.transform.position = this.transform.position;
                carObject.transform.rotation = this.transform.rotation;

            }
            timer = 0;
            restime = UnityEngine.Random.Range(10f, 15.0f);
        }
    }

    void OnTriggerStay(Collider col)
    {
        if (col.tag == "AI")
        {
            can = false;
            timer = 0;
            restime = UnityEngine.Random.Range(1.0f, 3.0f);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "AI")
        {
            can = true;
        }
    }
}
