// Stand-in for Unity's ParticleSystem: play state and a host-set list of collision events, no particles.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct ParticleCollisionEvent
    {
        public Component colliderComponent;
        public Vector3 intersection, normal;
    }

    public partial class ParticleSystem : Component
    {
        public List<ParticleCollisionEvent> collisionEvents = new List<ParticleCollisionEvent>();
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class ParticlePhysicsExtensions
    {
        public static int GetCollisionEvents(this ParticleSystem ps, GameObject go, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            collisionEvents.AddRange(ps.collisionEvents.FindAll(e => e.colliderComponent.gameObject == go));
            return collisionEvents.Count;
        }
    }
}
