/// <summary>
/// Car physics settings. Only maxSpeed has a stated unit, km/h.
/// </summary>
public class CarInfoArgs{
    public float carMass; // 汽车重量
    public float wheelFriction; // 车轮摩擦力
    public float wheelBounciness; // 车轮弹性系数
    public float motorPower; // 汽车马力
    public float maxSpeed; // km/h
    public float speedUp; // 加速力
    public float dampingRatio; // 胎压
    public float frequency; // 悬架弹簧刚度
    public float rotateForce;
    public float centerOfMass;
}
