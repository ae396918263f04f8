using System.Collections.Generic;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static SpawnedObject[] Enemies()
        {
            return new[] { new SpawnedObject { prefab = Zombie(), weight = 100, wave = 1 } };
        }

        static GameObject Zombie()
        {
            var zombie = Obj("Zombie", null, "Untagged", false);
            zombie.AddComponent<CapsuleCollider>();
            zombie.AddComponent<Rigidbody>();
            var ai = zombie.AddComponent<v_AIController>();
            ai.maxHealth = 100;
            var dead = zombie.AddComponent<ZombieDead>();
            var effects = zombie.AddComponent<EnemyEffects>();
            ai.onDead.AddListener(go => dead.EnemyDead());
            ai.onDead.AddListener(go => effects.Die());
            var head = Obj("Head", zombie.transform);
            head.transform.localPosition = new Vector3(0, 1.7f, 0);
            var part = head.AddComponent<EnemyDetachedParts>();
            part.aIController = ai;
            part.isHead = true;
            part.deathByHit = true;
            return Engine.Prefab(zombie);
        }
    }
}
