/*
 * Plain data for the player: coin count, score and current car.
 */
using UnityEngine;

public class Player
{
	public int coins;
	public int score;
	public Car car;


}
