/// <summary>
/// The cars of the game; it ships one, which is the current car.
/// </summary>
public class CarManager
{
    public Car currentCar = new Car { name = "Car", maxLife = 1, life = 1, maxSpeed = 120, maxSteerAngle = 30 };
}
