/*
 * Each frame, snaps this camera onto the target and widens its field of view as the car speeds up.
 */
using UnityEngine;

public class CamFollow : MonoBehaviour {

	public static CamFollow instance;
	[HideInInspector]
	public CarView carView;
	[HideInInspector]
	public Transform target;

	public float minFov;
	public float maxFov;
	public float fieldOfViewDamping;

	private Camera currentCamera;


	public AnimationCurve ac;

	void Awake(){
		instance = this;
		currentCamera = GetComponent<Camera>();
	}
	
	void Update ()
	{
		if (target) {
			transform.position = target.position;
			transform.rotation = target.rotation;
			// Speed divided by MaxSpeed goes through the curve; with minFov 60, maxFov 80 and a
			// curve value of 0.5, this gives 70.
			currentCamera.fieldOfView = minFov + ac.Evaluate(carView.CurrentSpeed / carView.MaxSpeed)*(maxFov - minFov);
			currentCamera.fieldOfView = Mathf.Clamp (currentCamera.fieldOfView, minFov, maxFov);
		}
	}
}
