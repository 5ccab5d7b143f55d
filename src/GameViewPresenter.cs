using PreviewLabs;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Added by GameView: shows the player's data and handles the view's events.
/// </summary>
public class GameViewPresenter : MonoBehaviour
{
    public const string STR_MAXDISTANCE = "MaxDistance";
    public GameView gameView;

    private void Awake()
    {
        gameView = GetComponent<GameView>();
        StartGame.instance.viewDic["GameView"] = this;
        gameView.myClick += OnClick;
    }

    private void Start()
    {
        ShowSound();
        gameView.txt_Life.text = StartGame.instance.carManager.currentCar.life.ToString();
        gameView.txt_Coins.text = StartGame.instance.playerManager.player.coins.ToString();
    }

    private void OnClick(ViewEvent v, object o)
    {
        StartGame game = StartGame.instance;
        switch (v)
        {
            case ViewEvent.GameStart:
                game.gameManager.GameState = GameState.NORMAL;
                gameView.carView.start = true;
                FindObjectOfType<SpawnParent>().SpawnCar();
                break;
            case ViewEvent.ShowPause:
                game.gameManager.GameState = GameState.PAUSE;
                break;
            case ViewEvent.GameRestart:
                SceneManager.LoadScene("Play");
                break;
            case ViewEvent.ToMenu:
                SceneManager.LoadScene(1);
                break;
            case ViewEvent.SetSound:
                game.setManager.SetSound();
                ShowSound();
                break;
            case ViewEvent.FreeLife:
                // The video's AddCoins callback gives the life back instead of coins.
                game.isCoins = false;
                GameManagerA.ShowRewardVideo(0);
                break;
            case ViewEvent.GameOver:
                GameOverArgs args = (GameOverArgs)o;
                game.gameManager.GameState = GameState.OVER;
                game.playerManager.AddCoins(args.coins);
                int maxDistance = Mathf.Max(args.distances, PlayerPrefs.GetInt(STR_MAXDISTANCE, 0));
                PlayerPrefs.SetInt(STR_MAXDISTANCE, maxDistance);
                PlayerPrefs.Flush();
                gameView.txt_MaxDistance.text = maxDistance.ToString();
                gameView.txt_Coins.text = game.playerManager.player.coins.ToString();
                break;
        }
    }

    private void ShowSound()
    {
        gameView.txt_Sound.text = StartGame.instance.setManager.sound ? "ON" : "OFF";
    }
}
