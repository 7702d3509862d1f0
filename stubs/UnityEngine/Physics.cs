// Stand-in for the Unity engine's physics components: they keep what the scripts set, and the host
// sets what the physics would (a wheel's rpm and ground hit, a body's velocity). No simulation.
namespace UnityEngine {
    public static class Physics {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }

    public class Collider : Component {
    }

    public struct JointSpring {
        public float spring;
    }

    public struct WheelFrictionCurve {
        public float extremumSlip;
        public float extremumValue;
        public float asymptoteSlip;
        public float asymptoteValue;
    }

    public struct WheelHit {
        public Collider collider;
        public float forwardSlip;
        public float sidewaysSlip;
    }

    public class WheelCollider : Collider {
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        public float rpm;
        public float radius;
        public float suspensionDistance;
        public JointSpring suspensionSpring;
        public WheelFrictionCurve forwardFriction;
        public WheelFrictionCurve sidewaysFriction;
        public WheelHit groundHit; //the collider under the wheel, none when in the air

        public void GetWorldPose(out Vector3 pos, out Quaternion quat) {
            pos = transform.position;
            quat = transform.rotation;
        }

        public bool GetGroundHit(out WheelHit hit) {
            hit = groundHit;
            return hit.collider != null;
        }
    }

    public class Rigidbody : Component {
        public float mass = 1f;
        public Vector3 velocity;
        public Vector3 inertiaTensor = new Vector3(1f, 1f, 1f);
    }
}
