// The host's part of Unity for this game: the build's scenes, the objects that each scene file
// would lay, with their fields filled as the inspector would (no art), the physics that moves the
// player car and reports contacts between box colliders, the pointer's clicks, and the frames.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	const float Mass = 150;
	// The objects of the scene last laid, by name.
	public static readonly Dictionary<string, GameObject> laid = new Dictionary<string, GameObject>();
	static WheelCollider[] wheels = { };
	static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

	// Scene 0: StartGame with SoundManager, which loads the menu.
	public static void Boot()
	{
		Host.scenes = new[] { "Start", "Menu", "Play" };
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			laid.Clear();
			if (scene.name == "Menu") LayMenu();
			if (scene.name == "Play") LayPlay();
		};
		GameObject start = Lay("StartGame", null, typeof(AudioSource), typeof(SoundManager), typeof(StartGame));
		start.GetComponent<SoundManager>().clips = new[] { new AudioClip { name = "dong" } };
		start.SetActive(true);
	}

	static void LayMenu()
	{
		GameObject container = Lay("CarContainer", null);
		LayCar(container.transform);
		container.SetActive(true);
		GameObject panel = Lay("MoreGame", null, typeof(RectTransform), typeof(MoreGame));
		MoreGame more = panel.GetComponent<MoreGame>();
		more.CarContainer = container;
		Fill(more);
		Hook("btn_Game1", panel, more.Game1);
		Hook("btn_Game2", panel, more.Game2);
		GameObject menu = Lay("Menu", null, typeof(RectTransform));
		Hook("btn_Play", menu, () => SceneManager.LoadScene("Play"));
		Hook("btn_More", menu, more.ShowMore);
		Hook("btn_Exit", menu, more.ShowExit);
		menu.SetActive(true);
	}

	static void LayPlay()
	{
		for (int i = 0; i < 2; i++)
		{
			GameObject ai = Lay("CarAI" + i, null, typeof(BoxCollider), typeof(CarAI));
			ai.tag = "AI";
			ai.GetComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
			ai.GetComponent<CarAI>().type = (AIType)i;
			Resources.assets[ai.name] = ai;
		}

		GameObject cam = Lay("Main Camera", null, typeof(Camera), typeof(CamFollow));
		CamFollow follow = cam.GetComponent<CamFollow>();
		follow.ac = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		follow.minFov = 60;
		follow.maxFov = 80;
		cam.SetActive(true);

		GameObject canvas = Lay("Canvas", null, typeof(RectTransform), typeof(GameView));
		GameView view = canvas.GetComponent<GameView>();
		view.ac = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		Fill(view);
		Under(view.img_Pause, view.btn_Close, view.btn_Restart, view.btn_Menu);
		Under(view.img_AddLife, view.btn_WatchVideo, view.img_Timer);
		Under(view.img_Over, view.btn_Restart2, view.btn_Menu2, view.txt_CurrentDistance, view.txt_MaxDistance);
		foreach (GameObject hidden in new[] { view.img_Pause, view.img_AddLife, view.img_Over, view.txt_AddCoins.gameObject })
			hidden.SetActive(false);
		foreach (RectTransform digit in new[] { view.img_3, view.img_2, view.img_1 })
			digit.position = new Vector3(Screen.width / 2, Screen.height * 2);
		view.img.position = new Vector3(Screen.width / 2, Screen.height / 2);
		canvas.SetActive(true);

		GameObject spawnParent = Lay("SpawnParent", null, typeof(SpawnParent));
		spawnParent.GetComponent<SpawnParent>().spawnCars = new[] { -4f, 4f }.Select(x =>
		{
			GameObject spawn = Lay("SpawnCar", spawnParent.transform, typeof(BoxCollider), typeof(SpawnCar));
			spawn.SetActive(false);
			spawn.transform.localPosition = new Vector3(x, 0.5f, 0);
			Box(spawn, new Vector3(16, 2, 10), true);
			spawn.GetComponent<SpawnCar>().strs = new int[2];
			return spawn;
		}).ToArray();
		spawnParent.SetActive(true);

		GameObject road = Lay("RoadSetting", null, typeof(RoadSetting));
		road.GetComponent<RoadSetting>().roads = Enumerable.Range(0, 3).Select(i =>
		{
			GameObject segment = Lay("Road" + i, road.transform, typeof(BoxCollider));
			segment.tag = "Road";
			segment.transform.localPosition = new Vector3(0, 0, 2030 * i);
			Box(segment, new Vector3(20, 1, 2030), true);
			foreach (float x in new[] { -10f, 10f })
			{
				GameObject wall = Lay("Wall", segment.transform, typeof(BoxCollider));
				wall.tag = "Wall";
				wall.transform.localPosition = new Vector3(x, 0, 0);
				Box(wall, new Vector3(1, 3, 2030), false);
			}
			return segment;
		}).ToArray();
		road.SetActive(true);

		CarView car = LayCar(null);
		GameObject score = Lay("TriggerScore", car.transform, typeof(BoxCollider), typeof(AudioSource), typeof(TriggerScore));
		Box(score, new Vector3(20, 2, 1), true);
		score.GetComponent<TriggerScore>().audioSource = score.GetComponent<AudioSource>();
		car.gameObject.SetActive(true);

		GameObject input = Lay("InputSystemTwo", null, typeof(InputSystemTwo));
		InputSystemTwo its = input.GetComponent<InputSystemTwo>();
		its.cc = car.GetComponent<CarControll>();
		Fill(its);
		Under(its.PanelSet, its.btn_Wheel, its.btn_Gravity, its.btn_Arrow, its.sli, its.btn_Close);
		foreach (GameObject hidden in new[] { its.PanelSet, its.steerWheel.gameObject, its.ArrowContainer })
			hidden.SetActive(false);
		its.btn_Set.onClick.AddListener(its.OnBtnSetClick);
		its.btn_Wheel.onClick.AddListener(its.OnBtnWheelClick);
		its.btn_Gravity.onClick.AddListener(its.OnBtnGravityClick);
		its.btn_Arrow.onClick.AddListener(its.OnBtnArrowsClick);
		foreach (bool right in new[] { false, true })
		{
			EventTriggerListener arrow = EventTriggerListener.Get(Lay(right ? "btn_Right" : "btn_Left", its.ArrowContainer.transform, typeof(RectTransform), typeof(Image)));
			arrow.onDown = go => its.OnArrowDirDown(right);
			arrow.onUp = go => its.OnArrowDirUp(right);
		}
		input.SetActive(true);
	}

	// The player car, waiting for its parent or activation: CarView with its wheels, colliders and child transforms.
	static CarView LayCar(Transform parent)
	{
		GameObject go = Lay("Car", parent, typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource), typeof(CarAudio), typeof(CarControll), typeof(CarView));
		go.tag = "Player";
		go.transform.localPosition = new Vector3(0, 0.5f, 0);
		Box(go, new Vector3(2, 1.5f, 4), false);
		CarView view = go.GetComponent<CarView>();
		view.cols = new Collider[] { go.GetComponent<BoxCollider>() };
		view.f = 5;
		view.CameraTransform = Lay("CameraPoint", go.transform).transform;
		view.CameraTransform.localPosition = new Vector3(0, 1.2f, -0.3f);
		wheels = Enumerable.Range(0, 4).Select(i => Lay("Wheel" + i, go.transform, typeof(WheelCollider)).GetComponent<WheelCollider>()).ToArray();
		Set(view, "m_WheelColliders", wheels);
		Set(view, "WaiShi", Lay("WaiShi", go.transform));
		Set(view, "steeringWheel", Lay("SteeringWheel", go.transform).transform);
		Set(view, "m_MaxTorque", 400f);
		Set(view, "m_TractionControl", 0.25f);
		Set(view, "m_MaxBrake", 1000f);
		Set(view, "m_BrControl", 0.2f);
		return view;
	}

	// An object whose components wait for their fields: a root stays inactive until the scene
	// code activates it, a child is active within its parent.
	static GameObject Lay(string name, Transform parent, params System.Type[] types)
	{
		GameObject go = new GameObject(name, types.Where(t => t == typeof(RectTransform)).ToArray());
		go.SetActive(false);
		foreach (System.Type t in types.Where(t => t != typeof(RectTransform)))
			go.AddComponent(t);
		go.transform.parent = parent;
		go.SetActive(parent != null);
		laid[name] = go;
		return go;
	}

	// Gives each empty public part of a view (buttons, texts, images, panels) a child of its own,
	// named after the field, as the scene file links them.
	static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			System.Type t = f.FieldType;
			if (f.IsDefined(typeof(HideInInspector)) || !ReferenceEquals(f.GetValue(c), null) || !(t == typeof(GameObject) || t.IsSubclassOf(typeof(Component))))
				continue;
			GameObject go = Lay(f.Name, c.transform, typeof(RectTransform));
			f.SetValue(c, t == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(t) ? go.transform : go.AddComponent(t));
		}
	}

	static void Under(GameObject panel, params Component[] parts)
	{
		foreach (Component part in parts)
			part.transform.parent = panel.transform;
	}

	static void Hook(string name, GameObject parent, System.Action call)
	{
		Lay(name, parent.transform, typeof(RectTransform), typeof(Button)).GetComponent<Button>().onClick.AddListener(call);
	}

	static void Box(GameObject go, Vector3 size, bool isTrigger)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = isTrigger;
	}

	static void Set(object o, string field, object value)
	{
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
	}

	// Runs frames, each with its physics step while time runs.
	public static void Frame(int frames = 1)
	{
		for (int i = 0; i < frames; i++)
		{
			if (Time.timeScale > 0)
				Physics();
			Host.Frame();
		}
	}

	// The player car is pushed by its wheels' torque and slowed by brakes and drag; overlapping
	// box colliders get OnTrigger* (when either is a trigger) or OnCollision* messages.
	static void Physics()
	{
		float dt = Time.fixedDeltaTime;
		CarView car = Object.FindObjectOfType<CarView>();
		if (car && car.m_Rigidbody && !car.m_Rigidbody.isKinematic)
		{
			Rigidbody body = car.m_Rigidbody;
			float push = wheels.Sum(w => w.motorTorque - w.brakeTorque) / Mass;
			body.velocity = new Vector3(0, 0, Mathf.Max(0, (body.velocity.z + push * dt) * (1 - body.drag * dt)));
			car.transform.position += body.velocity * dt;
		}
		BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled).ToArray();
		HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
		for (int i = 0; i < boxes.Length; i++)
			for (int j = i + 1; j < boxes.Length; j++)
				if (Overlap(boxes[i], boxes[j]))
				{
					now.Add((boxes[i], boxes[j]));
					Touch(boxes[i], boxes[j], contacts.Contains((boxes[i], boxes[j])) ? "Stay" : "Enter");
				}
		foreach ((BoxCollider a, BoxCollider b) in contacts.Where(p => !now.Contains(p) && p.Item1 && p.Item2))
			Touch(a, b, "Exit");
		contacts = now;
	}

	static bool Overlap(BoxCollider a, BoxCollider b)
	{
		Vector3 d = a.transform.position + a.center - b.transform.position - b.center;
		return Mathf.Abs(d.x) * 2 < a.size.x + b.size.x && Mathf.Abs(d.y) * 2 < a.size.y + b.size.y && Mathf.Abs(d.z) * 2 < a.size.z + b.size.z;
	}

	static void Touch(BoxCollider a, BoxCollider b, string phase)
	{
		bool trigger = a.isTrigger || b.isTrigger;
		a.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? b : new Collision(b.gameObject));
		b.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? a : new Collision(a.gameObject));
	}

	// The EventSystem's part: a click reaches an active, interactable button; a pointer reaches an
	// active object unless its image ignores rays.
	public static void Click(Button button)
	{
		if (button.interactable && button.gameObject.activeInHierarchy)
			button.onClick.Invoke();
	}

	public static void Down(GameObject go, Vector2 at = default)
	{
		if (Hit(go))
			go.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData { position = at });
	}

	public static void Drag(GameObject go, Vector2 at)
	{
		if (Hit(go))
			go.GetComponent<IDragHandler>().OnDrag(new PointerEventData { position = at });
	}

	public static void Up(GameObject go, Vector2 at = default)
	{
		go.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData { position = at });
	}

	static bool Hit(GameObject go)
	{
		Graphic graphic = go.GetComponent<Graphic>();
		return go.activeInHierarchy && (graphic == null || graphic.raycastTarget);
	}
}
