/// <summary>
/// The player, who drives the car manager's current car. Created by StartGame after the car manager.
/// </summary>
public class PlayerManager
{
    public Player player = new Player { car = StartGame.instance.carManager.currentCar };

    public void AddCoins(int coins)
    {
        player.coins += coins;
    }
}
