/*
 * Runs the driving screen. It reads steering, throttle and brake input and shows speed and
 * distance. Once the race has started, it passes the inputs to the player car each physics step.
 * The start button slides an intro panel off screen and drops three countdown images a second
 * apart. Only then are the pedal images unlocked and start set. Button handlers and the game-over
 * step report through the myClick event. Pause and its buttons set Time.timeScale. ShowWindow
 * shows a four-second countdown that ends in ShowOver unless the watch-video button was pressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GameView : MonoBehaviour
{
    public AnimationCurve ac;
    [HideInInspector]
    public CarView carView;

    public delegate void ViewDelegate(ViewEvent v, object o = null);
    public event ViewDelegate myClick;
    public InputType IT;

    public Image img_Accel;
    public Image img_Brake;
    private float accel;
    private float brake;
    private float steer;
    public Text txt_Sound;
    public Button btn_Pause;
    public Button btn_SetSound;
    public Button btn_Restart;
    public Button btn_Restart2;
    public Button btn_Menu;
    public Button btn_Menu2;
    public Button btn_Close;
    public Button btn_Start;
    public Button btn_WatchVideo;
    public Text txt_CurrentSpeed;
    public Text txt_Distance;
    public Text txt_MaxDistance;
    public Text txt_CurrentDistance;
    public Text txt_Life;
    public Text txt_Coins;
    public Text txt_Score;
    public Text txt_AddCoins;
    public GameObject img_Pause;
    public GameObject img_AddLife;
    public GameObject img_Over;
    public Image img_Timer;
    public Image img_Fuel;
    public Transform spawnPoint;

    [HideInInspector]
    public bool start;
    [HideInInspector]
    public int distance;
    [HideInInspector]
    public int coins;
    private float timer;

    public RectTransform img_3;
    public RectTransform img_2;
    public RectTransform img_1;
    public RectTransform img;

    private Vector3 startPos;

    private bool stop;

    private void Awake()
    {
        gameObject.AddComponent<GameViewPresenter>();
        btn_Pause.onClick.AddListener(OnBtnPauseClick);
        btn_SetSound.onClick.AddListener(OnBtnSetSoundClick);
        btn_Close.onClick.AddListener(OnBtnCloseClick);
        btn_Menu.onClick.AddListener(OnBtnMenuClick);
        btn_Menu2.onClick.AddListener(OnBtnMenuClick);
        btn_Restart.onClick.AddListener(OnRestartClick);
        btn_Restart2.onClick.AddListener(OnRestartClick);
        btn_Start.onClick.AddListener(OnBtnStartClick);
        btn_WatchVideo.onClick.AddListener(OnBtnWatchVideoClick);
        EventTriggerListener et1 = EventTriggerListener.Get(img_Accel.gameObject);
        et1.onDown = OnDown;
        et1.onUp = OnUp;
        EventTriggerListener et2 = EventTriggerListener.Get(img_Brake.gameObject);
        et2.onDown = OnDown;
        et2.onUp = OnUp;
        start = false;
        // The pedal images ignore touches until the countdown in StartClick ends.
        img_Accel.raycastTarget = false;
        img_Brake.raycastTarget = false;
        IT = InputType.PHONE;
    }

    private void OnUp(GameObject go)
    {
        switch (go.name)
        {
            case "img_Brake":
                brake = 0; img_Brake.color = new Color(1, 1, 1, 1);
                break;
            case "img_Accel":
                // Releasing the throttle leaves 0.2 rather than 0, so a little drive remains,
                // while releasing the brake drops it to 0.
                accel = 0.2f; img_Accel.color = new Color(1, 1, 1, 1);
                break;
        }
    }

    private void OnDown(GameObject go)
    {
        switch (go.name)
        {
            case "img_Brake":
                // A pressed pedal dims to 40 percent alpha and returns to full on release.
                img_Brake.color = new Color(1, 1, 1, 0.4f);
                brake = 1; break;
            case "img_Accel":
                img_Accel.color = new Color(1, 1, 1, 0.4f);
                accel = 1;
                break;
        }
    }

    private void Update()
    {
        if (start)
        {
            if (IT == InputType.KeyBoard)
            {
                steer = Input.GetAxis("Horizontal");
                accel = Input.GetAxis("Vertical");
                if (Input.GetKeyDown(KeyCode.S))
                {
                    brake = 1;
                }
                if (Input.GetKeyUp(KeyCode.S))
                {
                    brake = 0;
                }
            }
            if (IT == InputType.PHONE)
            {
                // Tilt is scaled by 5 and clamped, so a sideways acceleration of 0.2 already gives
                // full lock.
                steer = Input.acceleration.x * 5;
                steer = Mathf.Clamp(steer, -1, 1);
            }
            // Distance is the whole number of units travelled along z since the countdown ended.
            distance = (int)(carView.transform.position.z - startPos.z);
            txt_Distance.text = distance.ToString();
        }
        // These run even before start and read carView, which CarView's Awake assigns in the Play
        // scene.
        img_Fuel.fillAmount = carView.CurrentSpeed / carView.MaxSpeed;
        txt_CurrentSpeed.text = ((int)carView.CurrentSpeed).ToString();
    }
    private void FixedUpdate()
    {
        if (start)
            carView.Move(steer, accel, brake);
    }

    private void OnBtnStartClick()
    {
        StartCoroutine(StartClick());
    }

    private void OnRestartClick()
    {
        // timeScale is global, so it is set back to 1 before leaving, in case the button is
        // pressed while paused at 0.
        Time.timeScale = 1;
        if (myClick != null)
        {
            myClick(ViewEvent.GameRestart);
        }
    }

    private void OnBtnMenuClick()
    {
        Time.timeScale = 1;
        if (myClick != null)
        {
            myClick(ViewEvent.ToMenu);
        }
    }

    private void OnBtnCloseClick()
    {
        Time.timeScale = 1;
        img_Pause.SetActive(false);
        StartGame.instance.gameManager.GameState = GameState.NORMAL;
    }

    private void OnBtnPauseClick()
    {
        GameManagerA.GamePause();
        // A timeScale of 0 also halts coroutines that count with Time.deltaTime, including the
        // countdowns here.
        Time.timeScale = 0;
        if (myClick != null)
        {
            myClick(ViewEvent.ShowPause);
        }
        img_Pause.SetActive(true);
    }

    private void OnBtnSetSoundClick()
    {
        if (myClick != null)
        {
            myClick(ViewEvent.SetSound);
        }
    }

    private void OnBtnWatchVideoClick()
    {
        // stop tells a running RotateImg countdown to skip ShowOver when it runs out.
        stop = true;
        Debug.Log("看广告");
        if (myClick != null)
        {
            myClick(ViewEvent.FreeLife);
        }
        img_AddLife.SetActive(false);
    }

    public void ShowOver()
    {
        img_Over.SetActive(true);
        txt_CurrentDistance.text = distance.ToString();
        if (myClick != null)
        {
            GameOverArgs gameOverArgs = new GameOverArgs() { distances = distance, coins = coins };
            myClick(ViewEvent.GameOver, gameOverArgs);
        }
    }

    public void ShowAddCoins()
    {
        txt_AddCoins.gameObject.SetActive(true);
        StartCoroutine(MoveScore(ac, txt_AddCoins.rectTransform));
    }

    public void ShowWindow()
    {
        img_AddLife.SetActive(true);
        StartCoroutine(RotateImg(img_Timer));

    }

    private IEnumerator RotateImg(Image img)
    {
        timer = 4;

        while (timer > 0)
        {
            timer -= Time.deltaTime;
            // The fill falls from 1 to 0 over the four seconds.
            img_Timer.fillAmount = timer / 4;
            yield return 1;
        }
        img_AddLife.gameObject.SetActive(false);
        if (!stop)
        {
            ShowOver();
        }
        // stop is cleared so the next window starts without it.
        stop = false;
    }

    private IEnumerator StartClick()
    {   
        // The button is disabled at once so repeated clicks cannot start a second countdown.
        btn_Start.interactable = false;
        float timer = 0f;
        Vector2 oldPos = img.position;
        while (timer <= 1)
        {
            yield return 1;
            // Doubling delta time makes the slide take about half a second. Vector2.Lerp clamps t
            // at 1, so the panel stops at -Screen.width.
            timer += Time.deltaTime*2;
            img.position = Vector2.Lerp(oldPos, new Vector2(-Screen.width, oldPos.y), timer);   
        }

        // Each number animates for about a second and the next one starts a second later. The race
        // therefore begins about three seconds after the slide.
        StartCoroutine(MoveTime(ac, img_3));
        yield return new WaitForSeconds(1);
        StartCoroutine(MoveTime(ac, img_2));
        yield return new WaitForSeconds(1);
        StartCoroutine(MoveTime(ac, img_1));
        yield return new WaitForSeconds(1);

        carView.m_Rigidbody.drag = 0.1f;
        img_Accel.raycastTarget = true;
        img_Brake.raycastTarget = true;
        start = true;
        // startPos is taken when start is set, so distance counts from this point.
        startPos = carView.transform.position;
        btn_Start.gameObject.SetActive(false);
        if (myClick != null)
        {
            myClick(ViewEvent.GameStart);
        }
    }
    private IEnumerator MoveTime(AnimationCurve ac, RectTransform rect)
    {
        float timer = 0f;
        while (timer <= 1)
        {
            timer += Time.deltaTime;
            // The curve value sets the drop from the top. On a screen 1080 high, a value of 0.5
            // gives y = 1080 - 270 = 810, and a value of 1 reaches mid-screen.
            rect.position = new Vector3(rect.position.x, Screen.height - ac.Evaluate(timer) * Screen.height / 2);
            yield return 1;
        }
        rect.gameObject.SetActive(false);
        SoundManager.Instance.PlayAudio("dong");
    }

    private IEnumerator MoveScore(AnimationCurve ac, RectTransform rect)
    {
        Vector3 old = rect.position;
        float timer = 0f;
        while (timer <= 1)
        {
            timer += Time.deltaTime;
            rect.position = new Vector3(Screen.width - ac.Evaluate(timer) * Screen.width / 2, rect.position.y);
            yield return 1;
        }
        rect.gameObject.SetActive(false);
        // Restoring the position after hiding makes the next ShowAddCoins start from the same
        // place.
        rect.position = old;
    }
}
