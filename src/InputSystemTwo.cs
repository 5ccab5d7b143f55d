/*
 * Turns touch buttons, phone tilt, an on-screen wheel, arrow buttons or the keyboard into
 * steering, throttle, foot brake and hand brake values, and feeds them to the car in FixedUpdate.
 * Update refreshes tilt and arrow steering and the keyboard hand brake. The settings panel pauses
 * time until one of the three mobile steering modes is picked, which shows that mode's controls
 * and sets its flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine.UI;

public class InputSystemTwo : MonoBehaviour {
	
	public enum ControllType
	{
		Mobile,
		Keyboard
	}

	public ControllType ct;

	public CarControll cc;
	public SteerWheel steerWheel;

	public GameObject ArrowContainer;

	private float accel;
	private float footBrake;
	private float handBrake;

	public UnityEngine.UI.Button btn_forwad;
	public UnityEngine.UI.Button btn_back;
	public UnityEngine.UI.Button btn_barke;
	public UnityEngine.UI.Button btn_Close;
	public GameObject PanelSet;
	public UnityEngine.UI.Button btn_Set;
	public UnityEngine.UI.Button btn_Wheel;
	public UnityEngine.UI.Button btn_Gravity;
	public UnityEngine.UI.Button btn_Arrow;
	public UnityEngine.UI.Slider sli;
	public bool gravity;
	public bool wheel;
	public bool arrows;

	private float ratio = 1f;

	private void Awake ()
	{
		// The three pedal buttons share one pair of handlers, which tell them apart by GameObject
		// name, so a renamed button gives no input.
		EventTriggerListener.Get (btn_forwad.gameObject).onDown = OnBtnDown;
		EventTriggerListener.Get (btn_forwad.gameObject).onUp = OnBtnUp;

		EventTriggerListener.Get (btn_back.gameObject).onDown = OnBtnDown;
		EventTriggerListener.Get (btn_back.gameObject).onUp = OnBtnUp;

		EventTriggerListener.Get (btn_barke.gameObject).onDown = OnBtnDown;
		EventTriggerListener.Get (btn_barke.gameObject).onUp = OnBtnUp;

		btn_Close.onClick.AddListener (Close);
	}

	private void Close ()
	{
		Application.Quit ();
	}

	private float h;
	private float v;

	private bool Right;
	private bool Left;

	void Update ()
	{
		if (gravity) {
			// ratio scales tilt sensitivity and is set from the slider in OnBtnGravityClick.
			steerGravity = Input.acceleration.x * ratio;
			steerGravity = Mathf.Clamp (steerGravity, -1f, 1f);
		}
		if (Right) {
			// Moves 3×deltaTime of the remaining gap toward full lock each frame, about 5% at 60
			// fps, so steering eases toward 1.
			steerArrow = Mathf.Lerp (steerArrow, 1f, Time.deltaTime * 3f);
		}
		if (Left) {
			steerArrow = Mathf.Lerp (steerArrow, -1f, Time.deltaTime * 3f);
		}
		// Key presses last one frame, so they are read here and not in FixedUpdate.
		if (ct == ControllType.Keyboard) {
			if (Input.GetKeyDown (KeyCode.Space)) {
				handBrake = 1;
			}
			if (Input.GetKeyUp (KeyCode.Space)) {
				handBrake = 0;
			}
		}
	}

	public void OnBtnSetClick ()
	{
		PanelSet.SetActive (true);
		// The slider shows ratio divided by ten, so ratio 1 appears as 0.1, and timeScale 0
		// freezes the game while the panel is open.
		sli.value = ratio / 10f;
		Time.timeScale = 0;
	}

	public void OnBtnGravityClick ()
	{
		PanelSet.SetActive (false);
		steerWheel.gameObject.SetActive (false);
		ArrowContainer.SetActive (false);
		wheel = false;
		gravity = true;
		arrows = false;
		// Reverses the slider mapping: 0.25 gives ratio 2.5, kept within 0.1 to 10.
		ratio = sli.value * 10f;
		ratio = Mathf.Clamp (ratio, .1f, 10f);
		Time.timeScale = 1;
	}

	public void OnBtnWheelClick ()
	{
		PanelSet.SetActive (false);
		steerWheel.gameObject.SetActive (true);
		ArrowContainer.SetActive (false);
		wheel = true;
		gravity = false;
		arrows = false;
		Time.timeScale = 1;
	}

	public void OnBtnArrowsClick ()
	{
		PanelSet.SetActive (false);
		steerWheel.gameObject.SetActive (false);
		ArrowContainer.SetActive (true);
		wheel = false;
		gravity = false;
		arrows = true;
		Time.timeScale = 1;
	}

	public void OnArrowDirDown (bool isRight)
	{
		if (isRight) {
			Right = true;
		} else {
			Left = true;
		}
	}

	public void OnArrowDirUp (bool isRight)
	{
		// Releasing either arrow recenters steering at once, even while the other is held; that
		// one then eases out from zero.
		steerArrow = .0f;
		if (isRight) {
			Right = false;
		} else {
			Left = false;
		}
	}

	#region LOGIC

	void OnBtnUp (GameObject go)
	{
		switch (go.name) {
		case "btn_forwad":
			accel = 0f;
			break;
		case "btn_back":
			footBrake = 0f;
			break;
		case "btn_barke":
			BrakeUp ();
			break;
		}
	}

	void OnBtnDown (GameObject go)
	{
		switch (go.name) {
		case "btn_forwad":
			accel = 1f;
			break;
		case "btn_back":
			footBrake = 1f;
			break;
		case "btn_barke":
			BrakeDown ();
			break;
		}
	}

	void FixedUpdate ()
	{
		// The click handlers leave only one mode flag true, so one Move call runs per step; with
		// none true the car gets no input.
		if (ct == ControllType.Mobile) {

			if (wheel) {
				cc.Move (steerWheel.SteerAngle, accel, footBrake, handBrake);
			}
			if (gravity) {
				cc.Move (steerGravity, accel, footBrake, handBrake);
			}
			if (arrows) {
				cc.Move (steerArrow, accel, footBrake, handBrake);
			}
		} else {
			// The vertical axis is passed as throttle, while the foot brake keeps whatever the
			// buttons last set.
			h = Input.GetAxis ("Horizontal");
			v = Input.GetAxis ("Vertical");
			cc.Move (h, v, footBrake, handBrake);
		}
	}

	/// <summary>
	/// Ramps accel from 0 to 1 in about a third of a second, then ends.
	/// </summary>
	IEnumerator ForwardInputDown ()
	{
		float timer = 0;
		while (true) {
			yield return 1f;
			timer += Time.deltaTime * 3f;
			accel = Mathf.Lerp (0, 1, timer);
			if (accel == 1) {
				break;
			}
		}
	}

	IEnumerator ForwardInputUp ()
	{
		accel = 0;
		yield return null;
	}

	IEnumerator BackInputDown ()
	{
		float timer = 0;
		while (true) {
			yield return 1f;
			timer += Time.deltaTime * 3f;
			footBrake = Mathf.Lerp (0, 1, timer);
			if (footBrake == 1) {
				break;
			}
		}
	}

	IEnumerator BackInputUp ()
	{
		footBrake = 0;
		yield return null;
	}

	void BrakeDown ()
	{
		handBrake = 1;
	}

	void BrakeUp ()
	{
		handBrake = 0;
		cc.HandBrakeUp ();
	}

	#endregion

	private float steerArrow;
	private float steerGravity;
}
