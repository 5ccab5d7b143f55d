using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test boots the game afresh through the example's scenes, with a PlayerPrefs file of its own.
public abstract class GameTest
{
	protected readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Host.Reset();
		StartGame.instance = null;
		PreviewLabs.PlayerPrefs.path = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".prefs");
		Random.InitState(1);
		System.Console.SetOut(log);
		Scenes.Boot();
		Scenes.Frame();
	}

	protected static Button Button(string name)
	{
		return Scenes.laid[name].GetComponent<Button>();
	}

	protected static GameView Play()
	{
		Scenes.Click(Button("btn_Play"));
		Scenes.Frame();
		return Object.FindObjectOfType<GameView>();
	}

	// Past the slide-out and the 3-2-1 countdown.
	protected static GameView Race()
	{
		GameView view = Play();
		Scenes.Click(view.btn_Start);
		Scenes.Frame(Seconds(3.6f));
		return view;
	}

	protected static int Seconds(float seconds)
	{
		return (int)(seconds * 50);
	}

	protected static WheelCollider Wheel()
	{
		return Scenes.laid["Wheel0"].GetComponent<WheelCollider>();
	}

	// An AI car from the pools, standing still at x and dz ahead of the player.
	protected static GameObject StillCar(float x, float dz)
	{
		GameObject ai = PoolManager.Instance.GetObject("CarAI0");
		ai.transform.position = new Vector3(0, 0, -1000);
		Scenes.Frame();
		ai.GetComponent<CarAI>().enabled = false;
		ai.transform.position = new Vector3(x, 0.5f, Object.FindObjectOfType<CarView>().transform.position.z + dz);
		return ai;
	}
}
