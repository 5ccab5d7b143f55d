/*
 * Drives one popup panel in two modes. ShowMore hides the yes/no buttons, while ShowExit shows
 * them and hides CarContainer, so YES quits the application. The isMenu flag records the mode, so
 * CLOSE brings CarContainer back only after ShowExit.
 */
using UnityEngine;
using UnityEngine.UI;
public class MoreGame : MonoBehaviour {
	public static MoreGame instance;
	public Button yes,no,close;
	public GameObject CarContainer;
	bool isMenu=false;
	/// <summary>
	/// Listeners are attached here, so the three buttons must be assigned before Awake runs.
	/// </summary>
	void Awake(){
		instance = this;
		yes.onClick.AddListener(()=>YES());
		no.onClick.AddListener(()=>NO());
		close.onClick.AddListener(()=>CLOSE());
	}
	public void Game1(){
		GameManagerA.OpenDownload ("com.shoot.strike.fire.war.wt");
	}
	public void Game2(){
		GameManagerA.OpenDownload ("com.sniper.shooter.killer.wl");
	}
	public void YES(){
		Application.Quit ();
	}
	public void NO(){
		CLOSE ();
	}
	public void CLOSE(){
		if (isMenu==true) {
			CarContainer.gameObject.SetActive (true);
		} 
		this.gameObject.SetActive (false);
	}
	public void ShowMore(){
		isMenu = false;
		this.gameObject.SetActive (true);
		yes.gameObject.SetActive (false);
		no.gameObject.SetActive (false);
	}
	public void ShowExit(){
		isMenu = true;
		this.gameObject.SetActive (true);
		CarContainer.gameObject.SetActive (false);
		yes.gameObject.SetActive (true);
		no.gameObject.SetActive (true);
	}
}
