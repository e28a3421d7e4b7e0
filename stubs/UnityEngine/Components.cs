// Stand-in for UnityEngine's built-in components and engine bridges: Camera (orthographic view
// maths), SpriteRenderer, ParticleSystem (no effect), AudioSource, the 2D physics holders (they keep
// what is set; the host moves bodies and delivers contacts), and the Android bridge (only logs).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 16f / 9f;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x / (2f * orthographicSize * aspect) + 0.5f, d.y / (2f * orthographicSize) + 0.5f, d.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3((position.x - 0.5f) * 2f * orthographicSize * aspect, (position.y - 0.5f) * 2f * orthographicSize, position.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public void Simulate(float t, bool withChildren, bool restart)
        {
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("sound " + clip.name + " at volume " + volume);
        }
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        public Vector2 centerOfMass;
        public Vector2 velocity;
        public float angularVelocity;

        /// <summary>The force's change of velocity over this step (force / mass * deltaTime).</summary>
        public void AddForce(Vector2 force)
        {
            velocity = new Vector2(velocity.x + force.x / mass * Time.deltaTime, velocity.y + force.y / mass * Time.deltaTime);
        }

        public void AddTorque(float torque)
        {
            angularVelocity += torque / mass * Time.deltaTime;
        }
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
        public float bounciness;
    }

    public class Collider2D : Behaviour
    {
        public PhysicsMaterial2D sharedMaterial;
    }

    public class Collision2D
    {
        /// <summary>The host makes one for a contact with other.</summary>
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
        public float maxMotorTorque;
    }

    public struct JointSuspension2D
    {
        public float dampingRatio;
        public float frequency;
    }

    public class WheelJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public bool useMotor;
        public JointMotor2D motor;
        public JointSuspension2D suspension;
    }

    public class AndroidJavaObject
    {
        private readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        /// <summary>Writes the call to the log; the native side is not here, so nothing answers.</summary>
        public void Call(string methodName, params object[] args)
        {
            Debug.Log("native " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)Activator.CreateInstance(typeof(T), className + "." + fieldName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
