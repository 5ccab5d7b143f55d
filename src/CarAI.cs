/*
 * Drives an AI car forward every physics step and, for the lane-changing type, slides it sideways
 * to a random lane now and then. Start puts the car on a random lane whose x is the integer value
 * of a Way. MoveChanage counts time and waits 5 to 10 seconds. It then stores the start and target
 * x and interpolates between them until the car is within 0.05 of the target. Then it draws a new
 * wait.
 */
using UnityEngine;
using System.Collections;

public class CarAI : AI
{
    public AIType type;
    public Way way;
    private float speed;
    private float timer;
    private float restimer;
    private float timerChange;
    private float timerChangeAll;
    private float oldX;
    private float newX;
    private bool chanage;
    private Way newWay;

    private void OnEnable()
    {
        // Speed is drawn again, between 10 and 20 units per second, each time the object is
        // enabled.
        speed = Random.Range(10f, 20f);
    }
    //刚刚生成时都能直线行驶  
    private void Awake()
    {
        // This is the wait before the first lane change. Later waits are drawn when each change
        // finishes.
        restimer = Random.Range(5f, 10f);
    }

    private void Start()
    {

        // The int overload of Random.Range excludes its upper bound, so i runs from 0 to 4 and
        // every case below can be reached.
        int i = Random.Range(0, 5);
        switch (i)
        {
            case 0:
                way = Way.One;
                break;
            case 1:
                way = Way.Two;
                break;
            case 2:
                way = Way.Three;
                break;
            case 3:
                way = Way.Five;
                break;
            case 4:
                way = Way.Foure;
                break;
        }
        transform.position = new Vector3((int)way, transform.position.y, transform.position.z);
    }

    private void FixedUpdate()
    {
        // Any type other than Vertical or Chanage leaves the car standing still.
        switch (type)
        {
            case AIType.Vertical:
                MoveVertical();
                break;
            case AIType.Chanage:
                MoveChanage();
                break;
            default:
                break;
        }
    }

    private void MoveVertical()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }

    private void MoveChanage()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        timer += Time.deltaTime;
        if (timer > restimer)
        {
            chanage = true;
            oldX = transform.position.x;
            newWay = RandomWay();
            // The x offset is the difference of the Way values, which are the lanes' x positions.
            newX = oldX + ((int)newWay - (int)way);
            timerChangeAll = Random.Range(7f, 8f);
            // Setting the wait to float.MaxValue stops this block from firing again during a
            // change. The wait is set again only when the change ends.
            restimer = float.MaxValue;
        }
        if (chanage)
        {
            timerChange += Time.deltaTime;
            // Lerps from the stored oldX each tick with t = timerChange / timerChangeAll, so a
            // change takes 7 to 8 seconds. Lerp clamps t at 1. A pick of the car's own lane ends
            // at once, so the timer is re-armed then too.
            transform.position = Vector3.Lerp(new Vector3(oldX, transform.position.y, transform.position.z), new Vector3(newX, transform.position.y, transform.position.z), timerChange / timerChangeAll);
            // Within 0.05 of the target, the lane is committed, both timers are cleared and a new
            // 5 to 10 second wait is drawn.
            if (Mathf.Abs(newX - transform.position.x) < 0.05f)
            {
                way = newWay;
                timer = 0;
                restimer = Random.Range(5f, 10f);
                chanage = false;
                timerChange = 0f;
                
            }    
        }
    }

    private Way RandomWay()
    {
        int i = Random.Range(0, 5);
        // Three is only a starting value. The switch covers all five draws, so each lane is
        // equally likely, the current one included.
        Way way = Way.Three;
        switch (i)
        {
            case 0:
                way = Way.One;
                break;
            case 1:
                way = Way.Two;
                break;
            case 2:
                way = Way.Three;
                break;
            case 3:
                way = Way.Five;
                break;
            case 4:
                way = Way.Foure;
                break;
        }

        return way;
    }

    /// <summary>
    /// Moves from the current x toward the target lane over time seconds, one step per frame. It
    /// stores the new lane once the car is within 0.05 of it.
    /// </summary>
    private IEnumerator ChanageWay(Way oldWay, Way newWay, float time)
    {
        float timerChange = 0;
        float oldX = transform.position.x;

        float newX = oldX + ((int)newWay - (int)oldWay);
        while (Mathf.Abs(newX - transform.position.x) > 0.05f)
        {
            yield return 1;
            timerChange += Time.deltaTime;
            transform.position = Vector3.Lerp(new Vector3(oldX, transform.position.y, transform.position.z), new Vector3(newX, transform.position.y, transform.position.z), timerChange / time);

        }
        way = newWay;
    }
}
