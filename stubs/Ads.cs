// Stand-in for the ad SDK (GameManagerA, GameInterface): it shows no ads and opens no store; it
// says on the console what it would show, and a rewarded video counts as watched, reported by
// calling AddCoins on the interface that the game registered.
using UnityEngine;

public class GameInterface
{
	static GameInterface current;

	public void SetInterface(GameInterface gameInterface) { current = gameInterface; }
	public virtual void AddCoins(int coins) { Debug.Log("ad SDK: reward of " + coins + " coins"); }

	internal static void Reward(int coins) { if (current != null) current.AddCoins(coins); }
}

public static class GameManagerA
{
	public static string package;

	public static void SetPackage(string packageName) { package = packageName; }
	public static void OpenDownload(string packageName) { Debug.Log("ad SDK: store page of " + packageName); }
	public static void GamePause() { Debug.Log("ad SDK: pause ad"); }

	public static void ShowRewardVideo(int coins)
	{
		Debug.Log("ad SDK: rewarded video");
		GameInterface.Reward(coins);
	}
}
