// Stand-in for Unity's ParticleSystem: play state and collision events, no particles. Collisions, plain: a particle
// system bursts once, at its first frame after its scripts start; its particles fly along its forward as far as the
// engine's default start speed (5) times start lifetime (5), and the first solid collider outside its own object gets
// a collision event, and the system's scripts get OnParticleCollision(that collider's object).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct ParticleCollisionEvent
    {
        public Component colliderComponent;
        public Vector3 intersection, normal;
    }

    public class ParticleSystem : Component
    {
        public List<ParticleCollisionEvent> collisionEvents = new List<ParticleCollisionEvent>();
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        const float Reach = 25f;
        [NonSerialized] bool burst;

        static ParticleSystem() { Engine.frameHooks.Add(Collide); }

        static void Collide()
        {
            foreach (var ps in Object.FindObjectsOfType<ParticleSystem>())
            {
                var scripts = ps.GetComponents<MonoBehaviour>();
                if (ps.burst || scripts.Any(b => b.isActiveAndEnabled && !b.started)) continue;
                ps.burst = true;
                var root = ps.transform.root;
                var hit = Physics.RaycastAll(ps.transform.position, ps.transform.forward, Reach)
                    .Where(h => h.collider.transform.root != root && !h.collider.isTrigger).OrderBy(h => h.distance).FirstOrDefault();
                if (hit.collider == null) continue;
                ps.collisionEvents.Add(new ParticleCollisionEvent { colliderComponent = hit.collider, intersection = hit.point, normal = -ps.transform.forward });
                foreach (var b in scripts) if (b.isActiveAndEnabled) b.SendMessage("OnParticleCollision", hit.collider.gameObject);
            }
        }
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
