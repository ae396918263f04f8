/*
 * Builds the enemy templates and what they depend on. It first adds acid sound and an electric end
 * point to the player, then makes a pick-up message prefab and drop prefabs for ammo and other
 * items. Four enemy kinds are built from EnemyBody, which attaches AI, death handling, sounds,
 * drops and two detachable parts; the acid, electric and bomber kinds then get their own attack
 * components. Enemies returns the templates as spawn entries with weights and first waves.
 * EnemyAttack is the direct entry point the host uses to make one enemy attack at once.
 */
using System.Collections;
using System.Collections.Generic;
using DigitalRuby.ThunderAndLightning;
using Invector;
using Invector.CharacterController;
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        static SpawnedObject[] Enemies()
        {
            player.GetComponent<PlayerSounds>().acidDamageSound = Sound("Acid Damage Sound", player.transform);
            Obj("Electric End Point", player.transform).AddComponent<ElecticZombieEndPoin>().transform.localPosition = new Vector3(0, 1, 0);
            var message = Obj("Pick Up Message", null, "Untagged", false);
            message.AddComponent<CanvasGroup>();
            message.AddComponent<MessagePickUp>();
            message.AddComponent<MessageItem>().value = Label("Pick Up Text", message.transform);
            Engine.Prefab(message);
            var bullets = new List<DropObjectBullet>();
            // Ids and weights are paired by index with seven enum values that follow one another;
            // both weight tables add up to 100 (30+20+20+15+5+5+5 and 30+15+5+30+10+10).
            int[] ammoIds = { 14, 28, 17, 13, 18, 27, 19 }, ammoWeights = { 30, 20, 20, 15, 5, 5, 5 };
            for (int i = 0; i < ammoIds.Length; i++)
            {
                // This relies on the seven bullet types being consecutive in DropObjectType,
                // starting at Colt1911_Bullet_7.
                var type = DropObject.DropObjectType.Colt1911_Bullet_7 + i;
                // The object name is the enum name with underscores turned into spaces, for
                // example "Colt1911 Bullet 7".
                bullets.Add(new DropObjectBullet { prefab = EnemyDrop(type.ToString().Replace('_', ' '), type, message), weight = ammoWeights[i], ammoId = ammoIds[i] });
            }
            var other = new List<DropObjectOther>
            {
                new DropObjectOther { prefab = EnemyDrop("cash 250", DropObject.DropObjectType.Cash_250, message), weight = 30 },
                new DropObjectOther { prefab = EnemyDrop("cash 500", DropObject.DropObjectType.Cash_500, message), weight = 15 },
                new DropObjectOther { prefab = EnemyDrop("cash 750", DropObject.DropObjectType.Cash_750, message), weight = 5 },
                new DropObjectOther { prefab = EnemyDrop("Medkit", DropObject.DropObjectType.Medkit, message), weight = 30 },
                new DropObjectOther { prefab = EnemyDrop("Invulnerability", DropObject.DropObjectType.Invulnerability, message), weight = 10 },
                new DropObjectOther { prefab = EnemyDrop("Armor", DropObject.DropObjectType.Armor, message), weight = 10 },
            };
            // One body-part sound prefab is shared by all parts of all enemy kinds.
            var partSound = EnemySoundPrefab("Body Part Sound");
            // The plain zombie uses dropPercentage 20 and drops only ammo; the other three use 40
            // and drop from the other list.
            var zombie = EnemyBody("Zombie", partSound, 20, bullets, null);
            zombie.AddComponent<vMeleeManager>();

            var acid = EnemyBody("Zombie Acid", partSound, 40, null, other);
            var spit = Obj("Acid Spit", null, "Untagged", false);
            spit.AddComponent<ParticleSystem>();
            spit.AddComponent<AcidEnemyAttackController>().damage = 2;
            spit.AddComponent<vDestroyGameObject>().delay = 2;
            // The spit prefab deals damage 2 and removes itself after two seconds; the acid enemy
            // spawns it from a point half a unit up and 0.6 ahead.
            var acidEnemy = acid.AddComponent<AcidEnemy>();
            acidEnemy.acidParticlePrefab = Engine.Prefab(spit);
            acidEnemy.spawnPoint = Obj("Spit Point", acid.transform).transform;
            acidEnemy.spawnPoint.localPosition = new Vector3(0, 0.5f, 0.6f);

            var electric = EnemyBody("Zombie Electric", partSound, 40, null, other);
            var electricEnemy = electric.AddComponent<ElectricEnemy>();
            electricEnemy.electricPath = Obj("Lightning", electric.transform, "Untagged", false).AddComponent<LightningBoltPathScriptBase>();
            // The first point of the lightning path is the electric enemy itself.
            electricEnemy.electricPath.LightningPath.List[0] = electric;
            electricEnemy.audioSource = Sound("Electric Sound", electric.transform);
            electricEnemy.audioClipsAttack = new[] { new AudioClip { length = 1 } };

            var bomber = EnemyBody("Zombie Bomber", partSound, 40, null, other);
            var zombieBomber = bomber.AddComponent<ZombieBomber>();
            zombieBomber.audioSource = Sound("Bomber Sound", bomber.transform);
            zombieBomber.soundAttackExplosion = EnemySoundPrefab("Explosion Sound").GetComponent<global::Sound>();
            // The bomber's radius-4 blast is its own child; its trigger names the attacker
            // "Bomber" and sets both destroy flags.
            zombieBomber.explosion = Blast("Explosion", 4, bomber.transform);
            var trigger = zombieBomber.explosion.GetComponent<ExplosionTrigger>();
            trigger.attakerName = "Bomber";
            trigger.needDestroyAll = trigger.needDestroyZombieBomber = true;
            // Beyond the Parts set that EnemyBody gives the effects, the bomber gets a second set
            // for its own use.
            zombieBomber.zombieAB_Parts = EnemyParts(bomber.transform);

            // Spawn weights run 100, 40, 30 and 20, and the kinds first appear in waves 1, 3, 5
            // and 7.
            return new[]
            {
                new SpawnedObject { prefab = Engine.Prefab(zombie), weight = 100, wave = 1 },
                new SpawnedObject { prefab = Engine.Prefab(acid), weight = 40, wave = 3 },
                new SpawnedObject { prefab = Engine.Prefab(electric), weight = 30, wave = 5 },
                new SpawnedObject { prefab = Engine.Prefab(bomber), weight = 20, wave = 7 },
            };
        }

        /// <summary>
        /// Builds the body shared by every enemy kind on the enemy layer, with 100 maximum health.
        /// Its death event runs the dead handler, the effects and the death sound, and each hit
        /// plays the damage sound.
        /// </summary>
        static GameObject EnemyBody(string name, GameObject partSound, float dropPercentage, List<DropObjectBullet> bullets, List<DropObjectOther> other)
        {
            var zombie = Obj(name, null, "Untagged", false);
            zombie.layer = EnemyLayer;
            zombie.AddComponent<CapsuleCollider>();
            zombie.AddComponent<Rigidbody>();
            var ai = zombie.AddComponent<v_AIController>();
            ai.maxHealth = 100;
            zombie.AddComponent<vRagdoll>();
            var dead = zombie.AddComponent<ZombieDead>();
            var effects = zombie.AddComponent<EnemyEffects>();
            var drop = zombie.AddComponent<SpawnDropObject>();
            drop.dropPercentage = dropPercentage;
            // A non-null ammo list picks the Bullet drop type; for either list, a null argument
            // keeps the list the component already has.
            drop.dropObjectType = bullets != null ? SpawnDropObject.DropObjectType.Bullet : SpawnDropObject.DropObjectType.Other;
            drop.dropBullets = bullets ?? drop.dropBullets;
            drop.dropOther = other ?? drop.dropOther;
            Obj("Body", zombie.transform).AddComponent<SkinnedMeshRenderer>();
            effects.rootBone = Obj("Root Bone", zombie.transform);
            effects.zombieParts = EnemyParts(zombie.transform);
            var head = Obj("Head", zombie.transform);
            head.transform.localPosition = new Vector3(0, 1.7f, 0);
            var sound = zombie.AddComponent<EnemySound>();
            sound.audioSource = Sound("Voice", head.transform);
            sound.soundChase = sound.soundDeath = sound.soundDamage = sound.soundAttack = new[] { new AudioClip { length = 2 } };
            ai.onDead.AddListener(go => dead.EnemyDead());
            ai.onDead.AddListener(go => effects.Die());
            ai.onDead.AddListener(go => sound.Death());
            ai.onReceiveDamage.AddListener(damage => sound.Damage());

            // The head is marked as the head part and speaks through the enemy's voice source.
            // When detached, it spawns a prefab head piece at the head's position.
            var headPart = EnemyPart(head, ai, partSound);
            headPart.isHead = true;
            headPart.audioSource = sound.audioSource;
            var headPiece = Obj("Head Piece", null, "Untagged", false);
            headPiece.AddComponent<MeshRenderer>();
            headPiece.AddComponent<EnemyDeadParts>();
            headPart.spawnObjects.Add(Engine.Prefab(headPiece));
            headPart.spawnPoints.Add(head);

            // The left arm sits at (-0.4, 1.3, 0) with needActivate set.
            var arm = Obj("Left Arm", zombie.transform);
            arm.transform.localPosition = new Vector3(-0.4f, 1.3f, 0);
            var armPart = EnemyPart(arm, ai, partSound);
            armPart.needActivate = true;
            var stump = Obj("Arm Blood", arm.transform, "Untagged", false);
            stump.AddComponent<TrailRenderer>();
            stump.AddComponent<TrailOff>();
            // The arm's trail is added as the child object itself, not as a prefab copy like the
            // head piece.
            armPart.spawnObjects.Add(stump);
            return zombie;
        }

        /// <summary>
        /// Makes a bone detachable and returns the component: a collider listed as a part collider,
        /// a Rigidbody joined to the enemy root, a mesh that gets disabled, and a melee cut decal.
        /// </summary>
        static EnemyDetachedParts EnemyPart(GameObject bone, v_AIController ai, GameObject partSound)
        {
            var part = bone.AddComponent<EnemyDetachedParts>();
            part.aIController = ai;
            part.soundExplosionBodyPart = partSound.GetComponent<global::Sound>();
            part.partColliders.Add(bone.AddComponent<BoxCollider>());
            bone.AddComponent<Rigidbody>();
            // The joint links to the root's Rigidbody, so the body must already have one;
            // EnemyBody adds it before making any part.
            bone.AddComponent<CharacterJoint>().connectedBody = ai.GetComponent<Rigidbody>();
            var mesh = Obj(bone.name + " Mesh", bone.transform);
            mesh.AddComponent<MeshRenderer>();
            part.disabledGo.Add(mesh);
            bone.AddComponent<MeleeDamagedEnemyPart>().decalCutBody = new[] { Obj("Cut Decal", mesh.transform) };
            return part;
        }

        /// <summary>
        /// Builds an inactive-flagged "Parts" child with three physical pieces, each with a
        /// falling-sound clip.
        /// </summary>
        static GameObject EnemyParts(Transform enemy)
        {
            var parts = Obj("Parts", enemy, "Untagged", false);
            parts.AddComponent<EnemyDeadParts>();
            for (int i = 0; i < 3; i++)
            {
                var piece = Obj("Piece " + i, parts.transform);
                piece.AddComponent<MeshRenderer>();
                piece.AddComponent<BoxCollider>();
                piece.AddComponent<Rigidbody>();
                piece.AddComponent<AudioSource>();
                piece.AddComponent<BodyPartsFalling>().soundsFallingBodyParts = new[] { new AudioClip { length = 1 } };
            }
            return parts;
        }

        /// <summary>
        /// Makes a prefab whose Sound plays when it wakes, with one one-second clip used both as
        /// the source clip and as the only list entry.
        /// </summary>
        static GameObject EnemySoundPrefab(string name)
        {
            var go = Obj(name, null, "Untagged", false);
            var sound = go.AddComponent<global::Sound>();
            sound.audioSource = go.AddComponent<AudioSource>();
            sound.audioClips = new[] { sound.audioSource.clip = new AudioClip { length = 1 } };
            sound.playOnAwake = true;
            return Engine.Prefab(go);
        }

        /// <summary>
        /// Makes a trigger-sphere pick-up prefab of the given drop type that spins 90 on y, shows
        /// the shared message, and has one mesh to blink.
        /// </summary>
        static GameObject EnemyDrop(string name, DropObject.DropObjectType type, GameObject message)
        {
            var go = Obj(name, null, "Untagged", false);
            go.AddComponent<SphereCollider>().isTrigger = true;
            var drop = go.AddComponent<DropObject>();
            drop.dropObjectType = type;
            drop.messagePrefab = message;
            drop.rotationSpeed = new Vector3(0, 90, 0);
            drop.audioSource = go.AddComponent<AudioSource>();
            drop.blinkMeshRenderers.Add(Obj("Mesh", go.transform).AddComponent<MeshRenderer>());
            return Engine.Prefab(go);
        }

        /// <summary>
        /// Makes one enemy attack at once, with no approach or timing. The goal is the enemy's
        /// target if it has one, otherwise the player.
        /// </summary>
        public static void EnemyAttack(v_AIController enemy)
        {
            var goal = enemy.target ? enemy.target : player.transform;
            var way = enemy.transform.position - goal.position;
            way.y = 0;
            // The enemy is placed stopDistance away from the goal along the flat line toward where
            // it stood, at the goal's height. For example, from (5,0,0) to a goal at the origin
            // with stopDistance 2, it ends up at (2,0,0). Closer than 0.1, the goal's forward
            // direction is used instead.
            enemy.transform.position = goal.position + (way.magnitude > 0.1f ? way.normalized : goal.forward) * enemy.stopDistance;
            enemy.transform.LookAt(goal);
            enemy.GetComponent<EnemySound>().Attack();
            // Each special attack runs only if its component is present, so one enemy could run
            // more than one.
            if (enemy.GetComponent<AcidEnemy>())
                enemy.GetComponent<AcidEnemy>().AcidAttack();
            if (enemy.GetComponent<ElectricEnemy>())
            {
                // Coroutines already running on the electric component are stopped first, so a
                // repeated attack starts cleanly.
                enemy.GetComponent<ElectricEnemy>().StopAllCoroutines();
                enemy.GetComponent<ElectricEnemy>().StartCoroutine(ElectricAttackClip(enemy.GetComponent<ElectricEnemy>(), goal));
            }
            if (enemy.GetComponent<ZombieBomber>())
                enemy.GetComponent<ZombieBomber>().Attack();
            var melee = enemy.GetComponent<vMeleeManager>();
            // Melee damage is applied at once when the enemy has a melee manager and the goal is a
            // vCharacter, using the melee default damage value.
            if (melee && goal.GetComponent<vCharacter>())
                goal.GetComponent<vCharacter>().TakeDamage(new vDamage(melee.defaultDamage.damageValue) { sender = enemy.transform, hitPosition = enemy.transform.position });
        }

        /// <summary>
        /// Starts the electric attack on the goal, waits one second, then ends it; the host's
        /// one-second Run covers this window.
        /// </summary>
        static IEnumerator ElectricAttackClip(ElectricEnemy electric, Transform goal)
        {
            electric.ElectricAttackStart(goal);
            yield return new WaitForSeconds(1);
            electric.ElectricAttackEnd();
        }
    }
}
