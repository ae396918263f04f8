// Stand-in for Unity's Rigidbody, joints and forces: data only, no simulation.
namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public bool autoConfigureConnectedAnchor = true;
    }

    public class FixedJoint : Joint { }
    public class CharacterJoint : Joint { }
}
