// Starts the game as Unity would: scene 0 boots it and opens the menu, whose play button loads the
// race; then it clicks Start, holds the accelerator and prints what the screen shows until the race
// is over (or three minutes have passed).
using UnityEngine;
using UnityEngine.UI;

Scenes.Boot();
Scenes.Frame();
Debug.Log("menu: " + ActiveScene());
Scenes.Click(Scenes.laid["btn_Play"].GetComponent<Button>());
Scenes.Frame();
GameView view = Object.FindObjectOfType<GameView>();
Debug.Log("scene: " + ActiveScene() + ", clicking Start");
Scenes.Click(view.btn_Start);
string shown = "";
for (int frame = 1; frame <= 50 * 180 && !view.img_Over.activeSelf; frame++)
{
	Scenes.Frame();
	if (view.start && view.img_Accel.color.a == 1)
	{
		Debug.Log("the race starts: holding the accelerator");
		Scenes.Down(view.img_Accel.gameObject);
	}
	string screen = Shown(view);
	if (screen != shown && (!view.start || frame % 50 == 0))
		Debug.Log(string.Format("{0,6:F2}s  {1}", frame * 0.02f, shown = screen));
}
Debug.Log(view.img_Over.activeSelf ? "game over: distance " + view.txt_CurrentDistance.text + ", best " + view.txt_MaxDistance.text
	+ ", coins " + view.txt_Coins.text : "three minutes have passed: stopping");

static string ActiveScene()
{
	return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}

// What the player sees: the countdown's digit, the revive window, or the race once a second.
static string Shown(GameView view)
{
	if (view.img_Over.activeSelf)
		return "GAME OVER";
	if (view.img_AddLife.activeSelf)
		return "crash! watch a video to go on?";
	foreach (RectTransform digit in new[] { view.img_3, view.img_2, view.img_1 })
		if (digit.gameObject.activeSelf && digit.position.y < Screen.height)
			return "countdown " + digit.gameObject.name.Substring(4);
	if (!view.start)
		return "Start pressed";
	return "racing: speed " + view.txt_CurrentSpeed.text + ", distance " + view.txt_Distance.text + ", score " + view.txt_Score.text
		+ ", AI cars on the road " + PoolManager.Instance.carAIactive.Count;
}
