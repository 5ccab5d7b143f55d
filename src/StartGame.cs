/*
 * Sets up the game once. The first StartGame to wake becomes the singleton, creates the four
 * managers, survives scene loads, registers the package and interface, then loads scene 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class StartGame : MonoBehaviour
{
	public static StartGame instance;
	[HideInInspector]
	public CarManager carManager;
	[HideInInspector]
	public PlayerManager playerManager;
	[HideInInspector]
	public SetManager setManager;
	[HideInInspector]
	public GameManager gameManager;
	public Dictionary<string,MonoBehaviour> viewDic=new Dictionary<string, MonoBehaviour>();
	public GameInterfaceSon gameInterfaceSon=new GameInterfaceSon();
	public bool isCoins=true;
	void Awake(){
		// Any later copy skips all setup and is left in place, so the managers are built only
		// once.
		if(instance==null){
			instance=this;
			carManager=new CarManager();
			playerManager=new PlayerManager();
			setManager=new SetManager();
			gameManager=new GameManager();
			DontDestroyOnLoad(gameObject);
			GameManagerA.SetPackage("com.car.racing.city.wl");
			gameInterfaceSon.SetInterface(gameInterfaceSon);
			SceneManager.LoadScene(1);
		}
	}
}

#region Class

public class GameOverArgs
{
	public int distances;
	public int coins;
}
#endregion
