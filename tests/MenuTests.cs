/*
 * Checks what boot leaves open on build index 1 and what outlasts a scene load: StartGame's
 * managers, the More panel with its quit dialog, the frozen display car, a car's saved locked
 * state and a coin reward. Saved values are checked by assigning PlayerPrefs.path to itself. That
 * drops the stub's cached values, so the next read comes from the file Flush wrote.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void BootCreatesTheManagersAndOpensTheMenuAndSurvivesSceneLoads()
	{
		// GameTest clears StartGame.instance before booting, so this value comes from this boot.
		StartGame game = StartGame.instance;
		Assert.NotNull(game.carManager.currentCar);
		Assert.Same(game.carManager.currentCar, game.playerManager.player.car);
		Assert.NotNull(game.gameManager);
		Assert.Equal("com.car.racing.city.wl", GameManagerA.package);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

		Play();
		Assert.Equal("Play", SceneManager.GetActiveScene().name);
		// Unity objects test false once destroyed, so these checks show that both managers
		// survived the load and that no second StartGame replaced the first.
		Assert.True(game && SoundManager.Instance);
		Assert.Same(game, StartGame.instance);
	}

	[Fact]
	public void MorePanelShowsPromotionOrQuitDialog()
	{
		MoreGame more = Scenes.laid["MoreGame"].GetComponent<MoreGame>();
		Scenes.Click(Button("btn_More"));
		Assert.True(more.gameObject.activeSelf);
		Assert.False(more.yes.gameObject.activeSelf || more.no.gameObject.activeSelf);
		Scenes.Click(more.close);
		Assert.False(more.gameObject.activeSelf);

		Scenes.Click(Button("btn_Exit"));
		// Opened by btn_Exit, the panel shows yes and no and hides CarContainer. Both no and close
		// bring CarContainer back.
		Assert.True(more.yes.gameObject.activeSelf && more.no.gameObject.activeSelf);
		Assert.False(more.CarContainer.activeSelf);
		Scenes.Click(more.no);
		Assert.False(more.gameObject.activeSelf);
		Assert.True(more.CarContainer.activeSelf);
		Scenes.Click(Button("btn_Exit"));
		Scenes.Click(more.close);
		Assert.True(more.CarContainer.activeSelf);
		Assert.False(more.gameObject.activeSelf);

		Scenes.Click(Button("btn_More"));
		Scenes.Click(Button("btn_Game1"));
		Scenes.Click(Button("btn_Game2"));
		// The game buttons' effects are read from the console text that GameTest captures in log.
		Assert.Contains("com.shoot.strike.fire.war.wt", log.ToString());
		Assert.Contains("com.sniper.shooter.killer.wl", log.ToString());
		Scenes.Click(Button("btn_Exit"));
		Scenes.Click(more.yes);
		Assert.True(Application.quit);
	}

	[Fact]
	public void MenuCarIsAFrozenDisplay()
	{
		CarView car = Object.FindObjectOfType<CarView>();
		Assert.True(car.m_Rigidbody.isKinematic);
		Assert.False(car.cols[0].enabled);
	}

	[Fact]
	public void CarLockedStateIsSavedForTheNextRun()
	{
		Car car = new Car { id = 3, name = "Van" };
		// A new car with id 3 starts locked. SetActive(false) unlocks it and saves false under
		// STR_CARACTIVE plus its name.
		Assert.True(car.Locked);
		car.SetActive(false);
		PreviewLabs.PlayerPrefs.path = PreviewLabs.PlayerPrefs.path;
		Assert.False(car.Locked);
		Assert.False(PreviewLabs.PlayerPrefs.GetBool(Car.STR_CARACTIVE + "Van", true));
	}

	[Fact]
	public void RewardedVideoOutsideAReviveGivesCoins()
	{
		GameManagerA.ShowRewardVideo(50);
		Assert.Equal(50, StartGame.instance.playerManager.player.coins);
		Assert.Equal(1, StartGame.instance.carManager.currentCar.life);
	}
}
