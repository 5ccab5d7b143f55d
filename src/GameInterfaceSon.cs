/*
 * Routes a coin reward either to the player's coin total or, when the isCoins flag is off, to one
 * extra life for the current car, restarting play in the Play scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameInterfaceSon : GameInterface {

    public GameInterfaceSon(){ }

    public override void AddCoins(int coins){

        base.AddCoins(coins);
        // The coins amount only reaches the player here; the other branch adds exactly one life,
        // whatever the amount.
        if (StartGame.instance.isCoins) {
            StartGame.instance.playerManager.AddCoins(coins);
        } else {
            StartGame.instance.carManager.currentCar.life++;
            // Clamps life to maxLife: with life 3 and maxLife 3, life becomes 4 and then returns
            // to 3.
            if (StartGame.instance.carManager.currentCar.life > StartGame.instance.carManager.currentCar.maxLife) {
                StartGame.instance.carManager.currentCar.life = StartGame.instance.carManager.currentCar.maxLife;
            }

            if (SceneManager.GetActiveScene().name == "Play") {
                PoolManager.Instance.EveryOneEnabled(true);
                StartGame.instance.playerManager.player.car.life = 0;
                // Clearing isKinematic lets physics move the car view again.
                StartGame.instance.viewDic["CarView"].gameObject.GetComponent<Rigidbody>().isKinematic = false;
                GameViewPresenter game = StartGame.instance.viewDic["GameView"] as GameViewPresenter;
                game.gameView.start = true;
            }
        }
    }
}
