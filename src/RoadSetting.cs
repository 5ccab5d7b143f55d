/*
 * Each call pushes the current road piece 6090 units further along local z, then moves on to the
 * next piece, wrapping to the first.
 */
using UnityEngine;

public class RoadSetting : MonoBehaviour {
	public GameObject[] roads;
	private int currentRoad;

	public void SetNextRoad(){
		roads[currentRoad].gameObject.transform.localPosition = new Vector3(0,0,6090f + roads[currentRoad].gameObject.transform.localPosition.z);
		currentRoad ++;
		if (currentRoad > roads.Length-1) {
			currentRoad = 0;
		}

	}

}
