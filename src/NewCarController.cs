/*
 * Drives one car from its body object. Awake caches the body's Rigidbody2D and every WheelJoint2D
 * on it, and Start finds the ground sensor. Init must run before driving, since motor torque, top
 * speed, boost and air torque stay zero until it does. The On/Off methods only set flags.
 * FixedUpdate reads them on each physics step to run the wheel motors, tilt the car in the air,
 * push it forward and time jumps.
 */
using UnityEngine;

/// <summary>
/// 汽车控制器，挂在车身（车辆预制体的第一个子物体）上，每个车轮一个 WheelJoint2D
/// </summary>
public class NewCarController : MonoBehaviour
{
    /// <summary>
    /// 最高速度 km/h 换算为车轮转速（度/秒）：÷3.6 得 m/s，÷车轮半径 0.5 m 得弧度/秒，×57.3 得度/秒
    /// </summary>
    private const float KmhToWheelDegrees = 1 / 3.6f / 0.5f * 57.3f;

    private Rigidbody2D m_Rigidbody;
    private WheelJoint2D[] m_Wheels;
    private GroundCollision m_Ground;

    private float motorPower; // 马达扭矩
    private float maxSpeed; // km/h
    private float speedUp; // 加速力
    private float rotateForce; // 空中旋转力
    private bool isGasDown, isBrakeDown, isSpeedUp;
    private float airTime; // 本次腾空时间（秒）

    void Awake()
    {
        m_Rigidbody = GetComponent<Rigidbody2D>();
        m_Wheels = GetComponents<WheelJoint2D>();
    }

    void Start()
    {
        m_Ground = FindObjectOfType<GroundCollision>();
    }

    /// <summary>
    /// 设置升级后的车辆参数
    /// </summary>
    public void Init(CarInfoArgs args)
    {
        m_Rigidbody.mass = args.carMass;
        // 重心随悬挂等级下移
        m_Rigidbody.centerOfMass = new Vector2(0, -args.centerOfMass);
        foreach (WheelJoint2D wheel in m_Wheels)
        {
            // Each wheel collider gets a fresh material with the car's friction and bounciness.
            wheel.connectedBody.GetComponent<Collider2D>().sharedMaterial = new PhysicsMaterial2D { friction = args.wheelFriction, bounciness = args.wheelBounciness };
            // JointSuspension2D is a struct, so it is copied, changed and written back. Changing
            // the copy alone would not reach the joint.
            JointSuspension2D suspension = wheel.suspension;
            suspension.dampingRatio = args.dampingRatio;
            suspension.frequency = args.frequency;
            wheel.suspension = suspension;
        }
        motorPower = args.motorPower;
        maxSpeed = args.maxSpeed;
        speedUp = args.speedUp;
        rotateForce = args.rotateForce;
    }

    public void IsGasDownOn() { isGasDown = true; }
    public void IsGasDownOff() { isGasDown = false; }
    public void IsBrakeDownOn() { isBrakeDown = true; }
    public void IsBrakeDownOff() { isBrakeDown = false; }
    public void IsSpeedUpOn() { isSpeedUp = true; }
    public void IsSpeedUpOff() { isSpeedUp = false; }

    void FixedUpdate()
    {
        // The car counts as grounded when either wheel touches the ground.
        bool grounded = m_Ground.WheelLIsGrounded || m_Ground.WheelRIsGrounded;
        // With both pedals held, gas wins, since isGasDown is checked first.
        if (isGasDown || isBrakeDown)
        {
            // 顺时针（负值）向前，逆时针向后
            float speed = isGasDown ? -maxSpeed * KmhToWheelDegrees : maxSpeed * KmhToWheelDegrees;
            foreach (WheelJoint2D wheel in m_Wheels)
            {
                wheel.useMotor = true;
                wheel.motor = new JointMotor2D { motorSpeed = speed, maxMotorTorque = motorPower };
            }
            // 空中油门车头上仰，刹车车头下压
            if (!grounded)
            {
                m_Rigidbody.AddTorque(isGasDown ? rotateForce : -rotateForce);
            }
        }
        else
        {
            foreach (WheelJoint2D wheel in m_Wheels)
            {
                // With neither pedal held, the motors are off and the wheels roll freely.
                wheel.useMotor = false;
            }
        }
        if (isSpeedUp)
        {
            // The push follows the body's tilt and applies in the air too.
            m_Rigidbody.AddForce(transform.right * speedUp);
        }

        // 飞跃奖励：落地时腾空满 1 秒，按整秒数发奖
        if (!grounded)
        {
            airTime += Time.deltaTime;
        }
        else
        {
            if (airTime >= 1)
            {
                // Only whole seconds count, so 2.7 s in the air sends 2.
                MVC.SendEvent(Consts.E_JumpAward, (int)airTime);
            }
            // airTime is reset on every grounded step, so only one unbroken flight counts.
            airTime = 0;
        }
    }
}
