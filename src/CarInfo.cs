/// <summary>
/// One CarInfo row, stored in StaticData.CarInfo under its id.
/// </summary>
public class CarInfo
{
    /// <summary>
    /// Plain data with no methods. Nothing here checks or limits a value, so any bounds are kept by
    /// the code that fills or reads a row.
    /// </summary>
    public int id;
    public string name;
    public float carMass;
    public float wheelFriction;
    public float wheelBounciness;
    public float motorPower;
    public float maxSpeed;
    public float speedUp;
    public float dampingRatio;
    public float frequency;
    public float rotateForce;
    public float fuelTime;
    public int carStar;
    public int maxEngineLv;
    public int maxSuspensionLv;
    public int maxWheelLv;
    public int maxFuelLv;
    public int carPrice;
    public int engineData;
    public int suspensionData;
    public int wheelData;
    public int fuelData;
    public string carInfo;
}
