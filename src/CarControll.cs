using UnityEngine;

/// <summary>
/// Lets InputSystemTwo drive the player car: it hands its input to the car's CarView.Move, where
/// either brake brakes.
/// </summary>
public class CarControll : MonoBehaviour
{
    private CarView carView;
    private float steer;
    private float accel;
    private float footBrake;

    private void Awake()
    {
        carView = GetComponent<CarView>();
    }

    public void Move(float steer, float accel, float footBrake, float handBrake)
    {
        this.steer = steer;
        this.accel = accel;
        this.footBrake = footBrake;
        carView.Move(steer, accel, Mathf.Max(footBrake, handBrake));
    }

    /// <summary>
    /// Takes the hand brake off at once rather than at the next physics step.
    /// </summary>
    public void HandBrakeUp()
    {
        Move(steer, accel, footBrake, 0);
    }
}
