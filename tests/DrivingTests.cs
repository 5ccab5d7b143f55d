/*
 * Drives a race through each input path the game offers: pedal images, tilt, keyboard axes, and
 * the settings panel's gravity, wheel, arrow and keyboard modes. It checks the Wheel0 torques, the
 * car's x, the HUD, gear and engine audio, and the camera. Each test starts from GameTest's Race
 * or Play, presses UI objects with Scenes.Down, Up, Click and Drag, and steps with Scenes.Frame.
 * The expected moves count 0.02 per frame, matching the 50 frames a second that Seconds uses.
 */
using UnityEngine;
using Xunit;

public class DrivingTests : GameTest
{
	[Fact]
	public void PedalsTiltAndKeyboardDriveTheCarAndTheHudShowsIt()
	{
		GameView view = Race();
		CarView car = view.carView;
		Scenes.Down(view.img_Accel.gameObject);
		Scenes.Frame();
		// One frame with the accelerator image held gives the full 300 of motor torque.
		Assert.Equal(300, Wheel().motorTorque);
		Scenes.Up(view.img_Accel.gameObject);
		Scenes.Frame();
		// Letting go leaves a fifth of full torque, 0.2 × 300 = 60, not zero. The third argument
		// compares to three decimals.
		Assert.Equal(0.2f * 300, Wheel().motorTorque, 3);
		Scenes.Down(view.img_Brake.gameObject);
		Scenes.Frame();
		Assert.Equal(800, Wheel().brakeTorque);
		Scenes.Up(view.img_Brake.gameObject);

		Input.acceleration = new Vector3(0.1f, 0, 0);
		// One frame runs with the tilt before x is sampled, so all ten measured frames see it.
		Scenes.Frame();
		float x = car.transform.position.x;
		Scenes.Frame(10);
		// Each frame must move x by 5 × 0.5 × 0.02 = 0.05, so ten frames give 0.5.
		Assert.Equal(x + 10 * 5 * 0.5f * 0.02f, car.transform.position.x, 3);
		Assert.NotEqual(Quaternion.identity, Scenes.laid["SteeringWheel"].transform.localRotation);

		// With IT set to KeyBoard, Input.axes drive the same car: Horizontal -1 must take it left
		// and Vertical 1 must give full torque again.
		view.IT = InputType.KeyBoard;
		Input.axes["Horizontal"] = -1;
		Input.axes["Vertical"] = 1;
		x = car.transform.position.x;
		Scenes.Frame(50);
		Assert.True(car.transform.position.x < x);
		Assert.Equal(300, Wheel().motorTorque);
		// The speed text is CurrentSpeed cut to an int, and img_Fuel fills by speed over MaxSpeed,
		// so 30 of 60 fills it half.
		Assert.Equal(((int)car.CurrentSpeed).ToString(), view.txt_CurrentSpeed.text);
		Assert.Equal(car.CurrentSpeed / car.MaxSpeed, view.img_Fuel.fillAmount);
		Assert.Equal(view.distance.ToString(), view.txt_Distance.text);
		Assert.True(view.distance > 0);
	}

	[Fact]
	public void GearsChangeWithSpeedAndTheEngineFollowsRevs()
	{
		GameView view = Race();
		AudioSource engine = view.carView.GetComponent<AudioSource>();
		Scenes.Down(view.img_Accel.gameObject);
		// gear starts at 0, so the first reported gear counts as a change unless it is 0.
		float gear = 0, pitch = engine.pitch;
		int changes = 0;
		for (int i = 0; i < Seconds(10); i++)
		{
			Scenes.Frame();
			if (view.carView.m_GearNum != gear)
			{
				changes++;
				// Every frame whose gear differs from the previous frame's must find the engine at
				// volume 0.5.
				Assert.Equal(0.5f, engine.volume);
			}
			gear = view.carView.m_GearNum;
		}
		Assert.True(changes >= 3);
		Assert.True(engine.isPlaying && engine.pitch > pitch);
		// Pitch follows revs linearly: Revs 0.4 gives 1 + 1.5 × 0.4 = 1.6.
		Assert.Equal(Mathf.Lerp(1, 2.5f, view.carView.Revs), engine.pitch);
	}

	[Fact]
	public void CameraFollowsTheCarWideningWithSpeed()
	{
		GameView view = Race();
		Camera cam = Object.FindObjectOfType<Camera>();
		Assert.Equal(60, cam.fieldOfView, 0);
		Scenes.Down(view.img_Accel.gameObject);
		Scenes.Frame(Seconds(5));
		Assert.Equal(view.carView.CameraTransform.position, cam.transform.position);
		// After 250 frames at full pedal, the view widens by 20 degrees times speed over MaxSpeed.
		// Half of MaxSpeed gives 70, so above 65 means more than a quarter of it.
		Assert.Equal(60 + 20 * view.carView.CurrentSpeed / view.carView.MaxSpeed, cam.fieldOfView, 3);
		Assert.True(cam.fieldOfView > 65);
	}

	[Fact]
	public void ScrapingAWallShakesTheCamera()
	{
		CarView car = Race().carView;
		float h = car.CameraTransform.position.y;
		// With the car at x = 9, the camera height must leave h on some of the next 20 frames but
		// stay within 0.008 of it.
		car.transform.position = new Vector3(9, 0.5f, 0);
		bool shook = false;
		for (int i = 0; i < 20; i++)
		{
			Scenes.Frame();
			shook |= car.CameraTransform.position.y != h;
			Assert.InRange(car.CameraTransform.position.y, h - 0.008f, h + 0.008f);
		}
		Assert.True(shook);
		// Back at x = 0, a single frame must restore the height exactly.
		car.transform.position = new Vector3(0, 0.5f, 0);
		Scenes.Frame();
		Assert.Equal(h, car.CameraTransform.position.y);
	}

	[Fact]
	public void SettingsPanelModesDriveTheCarThroughCarControll()
	{
		Play();
		InputSystemTwo its = Object.FindObjectOfType<InputSystemTwo>();
		CarView car = Object.FindObjectOfType<CarView>();
		Scenes.Click(its.btn_Set);
		Assert.True(its.PanelSet.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// Opening the panel stops time and shows the slider at its starting 0.1.
		Assert.Equal(0.1f, its.sli.value);

		its.sli.value = 0.2f;
		Scenes.Click(its.btn_Gravity);
		Assert.Equal(1, Time.timeScale);
		Assert.False(its.PanelSet.activeSelf);
		Input.acceleration = new Vector3(0.1f, 0, 0);
		Scenes.Frame();
		float x = car.transform.position.x;
		Scenes.Frame();
		// With the slider at 0.2, one frame moves x by 5 × 0.2 × 0.02 = 0.02.
		Assert.Equal(x + 5 * 0.2f * 0.02f, car.transform.position.x, 4);

		Scenes.Click(its.btn_Set);
		Scenes.Click(its.btn_Wheel);
		GameObject wheel = its.steerWheel.gameObject;
		Assert.True(wheel.activeSelf);
		Scenes.Down(wheel, new Vector2(0, 100));
		Scenes.Drag(wheel, new Vector2(100, 0));
		// Pressing at (0, 100) and dragging to (100, 0), a quarter turn clockwise, gives
		// SteerAngle 1.
		Assert.Equal(1, its.steerWheel.SteerAngle, 3);
		Scenes.Drag(wheel, new Vector2(0, -100));
		// Dragging on to (0, -100), half a turn from the press, still reads 1, so the angle goes
		// no higher.
		Assert.Equal(1, its.steerWheel.SteerAngle, 3);
		Scenes.Up(wheel);
		Assert.Equal(0, its.steerWheel.SteerAngle);
		Scenes.Down(wheel, new Vector2(0, 100));
		Scenes.Drag(wheel, new Vector2(-100, 100));
		x = car.transform.position.x;
		Scenes.Frame();
		// (-100, 100) lies 45 degrees left of the press, half the turn that gave 1 above. The
		// expected step is 5 × 0.5 × 0.02 = 0.05 to the left.
		Assert.Equal(x - 5 * 0.5f * 0.02f, car.transform.position.x, 4);

		Scenes.Click(its.btn_Set);
		Scenes.Click(its.btn_Arrow);
		Assert.True(its.ArrowContainer.activeSelf && !wheel.activeSelf);
		Scenes.Down(Scenes.laid["btn_Right"]);
		// Three frames of btn_Right run before x is sampled, and the next frame must move the car
		// right.
		Scenes.Frame(3);
		x = car.transform.position.x;
		Scenes.Frame();
		Assert.True(car.transform.position.x > x);
		Scenes.Up(Scenes.laid["btn_Right"]);

		its.ct = InputSystemTwo.ControllType.Keyboard;
		Input.axes["Horizontal"] = -1;
		Input.axes["Vertical"] = 1;
		x = car.transform.position.x;
		Scenes.Frame();
		// Keyboard Horizontal -1 moves x by 5 × 0.02 = 0.1 left in one frame, twice the wheel's
		// step above.
		Assert.Equal(x - 5 * 0.02f, car.transform.position.x, 4);
		Assert.Equal(300, Wheel().motorTorque);
		// Space pressed on a frame that has no physics step still pulls the hand brake.
		Input.keysDown.Add(KeyCode.Space);
		Host.Frame(0.01f);
		Host.Frame(0.01f);
		Assert.Equal(800, Wheel().brakeTorque);
	}

	[Fact]
	public void ForwardBackAndHandBrakeButtons()
	{
		Play();
		InputSystemTwo its = Object.FindObjectOfType<InputSystemTwo>();
		Scenes.Click(its.btn_Set);
		Scenes.Click(its.btn_Arrow);
		Scenes.Down(its.btn_forwad.gameObject);
		Scenes.Frame();
		Assert.Equal(300, Wheel().motorTorque);
		Scenes.Up(its.btn_forwad.gameObject);
		Scenes.Down(its.btn_back.gameObject);
		Scenes.Frame();
		Assert.Equal(800, Wheel().brakeTorque);
		// btn_back gives 800 of brake and also 30 of motor torque, a tenth of the forward button's
		// 300.
		Assert.Equal(30, Wheel().motorTorque, 3);
		Scenes.Up(its.btn_back.gameObject);
		Scenes.Down(its.btn_barke.gameObject);
		Scenes.Frame();
		Assert.Equal(800, Wheel().brakeTorque);
		Scenes.Up(its.btn_barke.gameObject);
		// Releasing the hand brake button clears brake torque with no frame in between.
		Assert.Equal(0, Wheel().brakeTorque);

		Scenes.Click(its.btn_Set);
		Scenes.Click(its.btn_Close);
		Assert.True(Application.quit);
	}
}
