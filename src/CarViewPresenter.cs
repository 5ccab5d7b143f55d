using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Added by CarView. In the Play scene it gives the car its data and handles the crash.
/// </summary>
public class CarViewPresenter : MonoBehaviour
{
    private CarView carView;
    private GameView gameView;

    private void Awake()
    {
        StartGame.instance.viewDic["CarView"] = this;
        if (SceneManager.GetActiveScene().name == "Play")
        {
            Car car = StartGame.instance.carManager.currentCar;
            carView = GetComponent<CarView>();
            carView.MaxSpeed = car.maxSpeed;
            carView.maxSteerAngle = car.maxSteerAngle;
            carView.myClick += OnClick;
            gameView = FindObjectOfType<GameView>();
            FindObjectOfType<SpawnParent>().play = gameObject;
        }
    }

    /// <summary>
    /// A crash stops the race and offers the revive window, whose countdown ends in game over
    /// unless a video is watched.
    /// </summary>
    private void OnClick(ViewEvent v, object o)
    {
        if (v == ViewEvent.Collider)
        {
            gameView.start = false;
            gameView.ShowWindow();
        }
    }
}
