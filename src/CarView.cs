/*
 * Drives the player car from steer, throttle and brake inputs and works out a gear and an
 * engine-rev value from its speed. In the "Play" scene, Awake links the car to the game view and
 * the camera follower. In any other scene it makes the body kinematic and disables its colliders.
 * Move runs with the inputs each physics step. It shifts the car sideways, sets wheel torques and
 * drag, and then updates revs and gear. Touching an "AI" object freezes the car and reports the
 * hit, and touching a "Wall" shakes the camera.
 */
using UnityEngine;

public class CarView : View
{
    [HideInInspector]  
    public Rigidbody m_Rigidbody;  
    /// <summary>
    /// Speed in metres per second times 2.2369363 gives miles per hour. The drag checks,
    /// GearChanging and the game view's speed display all read it.
    /// </summary>
    public float CurrentSpeed { get { return m_Rigidbody.velocity.magnitude * 2.2369363f; }  }
    public Transform CameraTransform;
    private float currentTorque;
    private float currentBrake;
    

    private void Awake()
    {
        gameObject.AddComponent<CarViewPresenter>();
        carAudio = GetComponent<CarAudio>();
        m_Rigidbody = GetComponent<Rigidbody>();
        // Control values scale the maxima down. A max torque of 500 with traction control 0.2
        // gives 400.
        currentTorque = m_MaxTorque - m_TractionControl * m_MaxTorque;
        currentBrake = m_MaxBrake - m_MaxBrake * m_BrControl;

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Play")
        {
            GameView gv = FindObjectOfType<GameView>();
            gv.carView = this;
            WaiShi.gameObject.SetActive(false);
            CamFollow.instance.carView = this;
            CamFollow.instance.target = CameraTransform;
        }
        else
        {
            m_Rigidbody.isKinematic = true;
            for (int i = 0;i<cols.Length;i++)
            {
                cols[i].enabled = false;    
            }
        }
    }


    [SerializeField]
    private WheelCollider[] m_WheelColliders;
    [SerializeField]
    private GameObject WaiShi;
    [SerializeField]
    private Transform steeringWheel;
    [SerializeField]
    private float m_MaxTorque;//引擎最大扭矩 
    [SerializeField][Range(0, 1)]
    private float m_TractionControl;//牵制最大扭矩的百分比 
    [SerializeField]
    private float m_MaxBrake;//最大刹车力 
    [SerializeField][Range(0, 1)]
    private float m_BrControl;//牵制最大刹车力的百分比 
    public float maxSteerAngle = 45f;
    [HideInInspector]
    public float MaxSpeed;
    [HideInInspector]
    public bool start;

    public void Move(float steer,float accel,float brake)
    {
        // Extra drag at or above MaxSpeed holds the car near its top speed.
        if (CurrentSpeed >= MaxSpeed)
            m_Rigidbody.drag = 0.3f;
        else
            m_Rigidbody.drag = 0.1f;

        // Steering moves the car sideways directly, by f units per second at full lock, instead of
        // turning the wheels.
        transform.position = new Vector3(transform.position.x+f*steer * Time.deltaTime,transform.position.y,transform.position.z);
        int value = (int)(steer * maxSteerAngle);
        // The steering wheel is tilted 34 degrees and turned about z by the steer angle, cut to
        // whole degrees. A steer of 1 gives -45.
        steeringWheel.rotation = transform.rotation * Quaternion.Euler(34, 0, value*-1);

        // The lower bound of 0.1 keeps some motor torque on the wheels even with no throttle.
        accel = Mathf.Clamp(accel, 0.1f, 1);
        brake = Mathf.Clamp(brake, 0, 1);
        // Only the first four wheel colliders get torque, so the array needs at least four.
        for (int i = 0; i < 4; i++)
        {
            m_WheelColliders[i].motorTorque = accel * currentTorque;
            m_WheelColliders[i].brakeTorque = brake * currentBrake;
        }
        // While start is false, this rule with a fixed threshold of 20 replaces the MaxSpeed rule
        // above.
        if (!start)
        {
            if (CurrentSpeed > 20)
            {
                m_Rigidbody.drag = 0.3f;
            }
            else
            {
                m_Rigidbody.drag = 0.1f;
            }
        }

        CalculateRevs();
        GearChanging();
    }
    private static int NoOfGears = 5;
    public delegate void ViewDelegate(ViewEvent v, object o = null);
    public event ViewDelegate myClick;

    public float m_GearNum;
    private float m_GearFactor;

    public float Revs;

    /// <summary>
    /// The speed range is split into five equal bands. With MaxSpeed 100 and speed 45,
    /// speedFraction is 0.45, above gear 1's limit of 0.4, so the car shifts to gear 2. At most one
    /// step happens per call.
    /// </summary>
    public void GearChanging()
    {
        float speedFraction = Mathf.Abs(CurrentSpeed / MaxSpeed);
        float upgearlimit = (1f / NoOfGears) * (m_GearNum + 1);
        float downgearlimit = (1f / NoOfGears) * m_GearNum;

        if (m_GearNum > 0 && speedFraction < downgearlimit)
        {
            m_GearNum--;
            carAudio.StartCoroutine(carAudio.Chanage());
        }

        if (m_GearNum < NoOfGears - 1 && speedFraction > upgearlimit)
        {
            m_GearNum++;
            carAudio.StartCoroutine(carAudio.Chanage());
        }
    }

    static float CurveFactor(float factor) { return 1 - (1 - factor) * (1 - factor); }

    public static float ULerp(float from, float to, float value) { return (1.0f - value) * from + value * to; }

    void CalculateGearFactor()
    {
        float gearBand = (1f / NoOfGears);
        // This finds the position inside the current gear's band. Gear 2 covers 0.4 to 0.6 of
        // MaxSpeed, so a fraction of 0.5 gives 0.5. The stored factor moves toward it at five
        // times delta time per step.
        var targetGearFactor = Mathf.InverseLerp(gearBand * m_GearNum, gearBand * (m_GearNum + 1), Mathf.Abs(CurrentSpeed / MaxSpeed));
        m_GearFactor = Mathf.Lerp(m_GearFactor, targetGearFactor, Time.deltaTime * 5f);
    }

    void CalculateRevs()
    {
        CalculateGearFactor();
        // m_GearNum is a float, so gear 2 gives 0.4 and CurveFactor gives 0.64. With a gear factor
        // of 0.5, Revs becomes 0.64 + 0.36 × 0.5 = 0.82.
        var gearNumFactor = m_GearNum / NoOfGears;
        var revsRangeMin = ULerp(0f, 1f, CurveFactor(gearNumFactor));
        var revsRangeMax = ULerp(1f, 1f, gearNumFactor);

        Revs = ULerp(revsRangeMin, revsRangeMax, m_GearFactor);
    }
    private CarAudio carAudio;
    public float f;
    public Collider[] cols;
    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "AI")
        {
            // Hitting an AI car makes the player body kinematic and calls the pool manager with
            // false. It then reports the hit along with the other object.
            m_Rigidbody.isKinematic = true;
            PoolManager.Instance.EveryOneEnabled(false);
            if (myClick != null)
            {
                myClick(ViewEvent.Collider, col.gameObject);
            }
        }
        if (col.gameObject.tag == "Wall")
        {
            // The height is stored on first contact so the jitter during contact stays centred on
            // it and exit can restore it exactly.
            cameraHeight = CameraTransform.position.y;
        }
    }
    private float cameraHeight;

    /// <summary>
    /// Leaving a road segment moves it ahead of the others.
    /// </summary>
    private void OnTriggerExit(Collider col)
    {
        if (col.tag == "Road")
        {
            FindObjectOfType<RoadSetting>().SetNextRoad();
        }
    }

    private void OnCollisionStay(Collision col)
    {
        if (col.gameObject.tag == "Wall")
        {
            CameraTransform.position = new Vector3(CameraTransform.position.x, cameraHeight + Random.Range(-0.008f, 0.008f), CameraTransform.position.z);

        }
    }
    private void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag == "Wall")
        {
            CameraTransform.position = new Vector3(CameraTransform.position.x, cameraHeight, CameraTransform.position.z);
        }
    }
    
}
