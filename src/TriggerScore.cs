/*
 * When a collider tagged AI leaves this trigger while the game is neither paused nor over, plays a
 * sound and adds 10 coins to the game view's score.
 */
using UnityEngine;

public class TriggerScore : MonoBehaviour {
	public AudioSource audioSource;
	void OnTriggerExit(Collider col){
		if (col.tag == "AI" && StartGame.instance.gameManager.GameState!= GameState.PAUSE 
		    && StartGame.instance.gameManager.GameState!= GameState.OVER) {
			audioSource.Play();
			GameViewPresenter gamePresenter = StartGame.instance.viewDic["GameView"] as GameViewPresenter;
			gamePresenter.gameView.coins += 10;
			gamePresenter.gameView.ShowAddCoins();
			gamePresenter.gameView.txt_Score.text = gamePresenter.gameView.coins.ToString();


		}
	}
}
