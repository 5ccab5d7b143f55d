/*
 * Plays races from the start button to game over and checks the countdown, pooled traffic and its
 * caps, scoring, crash and revive, pause, restart, sound and the moving road. StillCar parks a
 * pooled AI car, with its CarAI turned off, at a chosen x and distance from the player, which sets
 * up passes, trigger contact and crashes. Times are counted with Seconds at 50 frames a second,
 * and 2 + 1.6 s in the first test is the 3.6 s that Race waits.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RaceTests : GameTest
{
	[Fact]
	public void StartCountsDownThenStartsTheRaceAndTheTraffic()
	{
		GameView view = Play();
		SpawnParent spawn = Object.FindObjectOfType<SpawnParent>();
		Scenes.Click(view.btn_Start);
		Scenes.Frame(Seconds(2));
		Assert.True(view.img.position.x < 0);
		// Two seconds in, the start image has slid left but nothing has begun: pedals take no
		// raycasts and the first spawner is still off.
		Assert.False(view.start || view.img_Accel.raycastTarget || spawn.spawnCars[0].activeSelf);
		Assert.Equal("dong", SoundManager.Instance.GetComponent<AudioSource>().clip.name);
		Scenes.Click(view.btn_Start);

		Scenes.Frame(Seconds(1.6f));
		Assert.True(view.start && view.img_Accel.raycastTarget && view.img_Brake.raycastTarget);
		Assert.True(spawn.spawnCars.All(s => s.activeSelf));
		Assert.False(view.btn_Start.gameObject.activeSelf);
		Assert.Equal(GameState.NORMAL, StartGame.instance.gameManager.GameState);

		// A second click during the countdown starts no second one that would reset the distance.
		float z = view.carView.transform.position.z;
		Scenes.Down(view.img_Accel.gameObject);
		Scenes.Frame(Seconds(3));
		// Distance is the int of the z travelled since the race began, so 87.9 units gives 87.
		Assert.Equal((int)(view.carView.transform.position.z - z), view.distance);
	}

	[Fact]
	public void TrafficComesFromThePoolsAheadOfThePlayerInTheLanes()
	{
		GameView view = Race();
		Scenes.Down(view.img_Accel.gameObject);
		Scenes.Frame(Seconds(20));
		CarView car = view.carView;
		// After 1000 frames at full pedal, the spawn parent must sit 300 ahead of the car, to one
		// decimal.
		Assert.Equal(car.transform.position.z + 300, Object.FindObjectOfType<SpawnParent>().transform.position.z, 1);
		var cars = PoolManager.Instance.carAIactive.Select(g => g.GetComponent<CarAI>()).ToList();
		Assert.InRange(cars.Count, 2, 35);
		Assert.Contains(cars, c => c.type == AIType.Vertical);
		Assert.Contains(cars, c => c.type == AIType.Chanage);
		// A Vertical car's x is the integer value of its Way, so a Way worth 4 puts it at x = 4.
		foreach (CarAI ai in cars.Where(c => c.type == AIType.Vertical))
			Assert.Equal((float)(int)ai.way, ai.transform.position.x);

		// A lane changer that picks its own lane goes on changing lanes afterwards.
		CarAI changer = cars.First(c => c.type == AIType.Chanage);
		HashSet<Way> lanes = new HashSet<Way>();
		// Host.Frame runs 15000 frames, but only lanes seen after frame 10000 count, so a change
		// made early is not enough.
		for (int i = 0; i < Seconds(300); i++)
		{
			Host.Frame();
			if (i > Seconds(200))
				lanes.Add(changer.way);
		}
		Assert.True(lanes.Count > 1);
	}

	[Fact]
	public void SpawnersStopAt35CarsAndWhileACarStaysInTheirTrigger()
	{
		Race();
		GameObject[] spawners = Object.FindObjectOfType<SpawnParent>().spawnCars;
		// The car is parked 100 behind at x = -7 and kept in every spawner's trigger with
		// OnTriggerStay each frame, so no spawner may add a car.
		GameObject ai = StillCar(-7, -100);
		for (int i = 0; i < Seconds(20); i++)
		{
			foreach (GameObject spawner in spawners)
				spawner.SendMessage("OnTriggerStay", ai.GetComponent<Collider>());
			Scenes.Frame();
		}
		Assert.Single(PoolManager.Instance.carAIactive);

		// 34 more references to the same car bring the list to 35. Twenty seconds without trigger
		// contact must add none.
		PoolManager.Instance.carAIactive.AddRange(Enumerable.Repeat(ai, 34));
		Scenes.Frame(Seconds(20));
		Assert.Equal(35, PoolManager.Instance.carAIactive.Count);
	}

	[Fact]
	public void PassingAnAICarScores10ButNotWhilePausedOrOver()
	{
		GameView view = Race();
		Scenes.Down(view.img_Accel.gameObject);
		// The car is parked 10 ahead at x = 4. The loop stops on the first scoring frame or after
		// 250 frames.
		GameObject ai = StillCar(4, 10);
		for (int i = 0; i < Seconds(5) && view.coins == 0; i++)
			Scenes.Frame();
		Assert.Equal(10, view.coins);
		Assert.Equal("10", view.txt_Score.text);
		Assert.True(view.txt_AddCoins.gameObject.activeSelf);

		TriggerScore score = Object.FindObjectOfType<TriggerScore>();
		// With each state set, a further OnTriggerExit must leave coins at 10.
		foreach (GameState state in new[] { GameState.PAUSE, GameState.OVER })
		{
			StartGame.instance.gameManager.GameState = state;
			score.gameObject.SendMessage("OnTriggerExit", ai.GetComponent<Collider>());
		}
		Assert.Equal(10, view.coins);
	}

	[Fact]
	public void CrashOffersReviveThenGameOverGivesCoinsAndKeepsBestDistance()
	{
		PreviewLabs.PlayerPrefs.SetInt(GameViewPresenter.STR_MAXDISTANCE, 1000);
		GameView view = Race();
		view.coins = 30;
		Scenes.Down(view.img_Accel.gameObject);
		// This enabled car 200 ahead must be switched off by the crash. The car parked at x = 0,
		// 15 ahead, is the one driven into.
		GameObject other = StillCar(-4, 200);
		other.GetComponent<CarAI>().enabled = true;
		StillCar(0, 15);
		Scenes.Frame(Seconds(3));
		// Within 3 s the revive offer is up and the player's body is kinematic.
		Assert.True(view.img_AddLife.activeSelf && view.carView.m_Rigidbody.isKinematic);
		Assert.False(view.start || other.GetComponent<CarAI>().enabled);

		// Four more seconds without an answer end the game. The run's 30 coins pass to the player,
		// and the stored 1000 is still shown as the best.
		Scenes.Frame(Seconds(4));
		Assert.True(view.img_Over.activeSelf);
		Assert.Equal(GameState.OVER, StartGame.instance.gameManager.GameState);
		Assert.Equal(30, StartGame.instance.playerManager.player.coins);
		Assert.Equal("30", view.txt_Coins.text);
		Assert.Equal("1000", view.txt_MaxDistance.text);
		Assert.Equal(view.distance.ToString(), view.txt_CurrentDistance.text);

		// With the stored best cut to 1, ShowOver must save this run's distance. Reassigning path
		// then reads it back from the file.
		PreviewLabs.PlayerPrefs.SetInt(GameViewPresenter.STR_MAXDISTANCE, 1);
		view.ShowOver();
		PreviewLabs.PlayerPrefs.path = PreviewLabs.PlayerPrefs.path;
		Assert.Equal(view.distance, PreviewLabs.PlayerPrefs.GetInt(GameViewPresenter.STR_MAXDISTANCE, 0));
	}

	[Fact]
	public void WatchedVideoAfterACrashResumesTheRace()
	{
		GameView view = Race();
		Scenes.Down(view.img_Accel.gameObject);
		GameObject ai = StillCar(0, 15);
		Scenes.Frame(Seconds(3));
		Scenes.Click(view.btn_WatchVideo);
		Assert.True(view.start && ai.GetComponent<CarAI>().enabled);
		Assert.False(view.carView.m_Rigidbody.isKinematic || view.img_AddLife.activeSelf);
		Assert.False(StartGame.instance.isCoins);
		float z = ai.transform.position.z;
		Scenes.Frame(Seconds(1));
		Assert.True(view.start);
		// One second after the revive, the race is still on and the AI car that was hit has moved
		// forward.
		Assert.True(ai.transform.position.z > z);
	}

	[Fact]
	public void PauseStopsTimeAndCloseResumes()
	{
		GameView view = Race();
		Scenes.Click(view.btn_Pause);
		Assert.Equal(0, Time.timeScale);
		Assert.True(view.img_Pause.activeSelf);
		Assert.Equal(GameState.PAUSE, StartGame.instance.gameManager.GameState);
		Assert.Contains("pause ad", log.ToString());
		float z = view.carView.transform.position.z;
		Scenes.Frame(Seconds(1));
		// With timeScale at 0, 50 frames leave z unchanged.
		Assert.Equal(z, view.carView.transform.position.z);

		Scenes.Click(view.btn_Close);
		Assert.Equal(1, Time.timeScale);
		Assert.False(view.img_Pause.activeSelf);
		Assert.Equal(GameState.NORMAL, StartGame.instance.gameManager.GameState);
	}

	[Fact]
	public void RestartReloadsPlayAndMenuLoadsSceneOne()
	{
		GameView view = Race();
		Scenes.Click(view.btn_Pause);
		Scenes.Click(view.btn_Restart);
		// The reload takes effect on this frame. After it the old view is destroyed and the new
		// one has not started.
		Scenes.Frame();
		GameView again = Object.FindObjectOfType<GameView>();
		Assert.False(view);
		Assert.True(again && !again.start);
		// Restarting from the pause panel must put timeScale back to 1.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Play", SceneManager.GetActiveScene().name);

		Scenes.Click(again.btn_Pause);
		Scenes.Click(again.btn_Menu);
		Scenes.Frame();
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void SoundButtonTurnsSoundOffAndOnAndSavesIt()
	{
		GameView view = Play();
		Scenes.Frame();
		Assert.Equal("ON", view.txt_Sound.text);
		Scenes.Click(view.btn_SetSound);
		Assert.Equal("OFF", view.txt_Sound.text);
		Assert.Equal(0, AudioListener.volume);
		// After reloading from the file, a fresh SetManager reads sound as off.
		PreviewLabs.PlayerPrefs.path = PreviewLabs.PlayerPrefs.path;
		Assert.False(new SetManager().sound);
		Scenes.Click(view.btn_SetSound);
		Assert.Equal("ON", view.txt_Sound.text);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void RoadSegmentsMoveAheadAsTheCarPassesThem()
	{
		GameView view = Race();
		Transform car = view.carView.transform;
		car.position = new Vector3(0, 0.5f, 1100);
		Scenes.Frame();
		// The expected values are multiples of 2030. Road0 ends at 3 × 2030 = 6090 and Road1 at
		// 2030 + 6090 = 8120. Road2, still ahead of a car at 3100, stays at 2 × 2030 = 4060.
		Assert.Equal(6090, Scenes.laid["Road0"].transform.localPosition.z);
		car.position = new Vector3(0, 0.5f, 3100);
		Scenes.Frame();
		Assert.Equal(2030 + 6090, Scenes.laid["Road1"].transform.localPosition.z);
		Assert.Equal(4060, Scenes.laid["Road2"].transform.localPosition.z);
	}
}
