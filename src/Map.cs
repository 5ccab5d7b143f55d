/*
 * Plain data for a map: name, time, coin count and lock flag.
 */
using UnityEngine;

public class Map
{
	public string name;
	public int time;
	public int coins;
	public bool locked;
}
