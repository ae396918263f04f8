// Stand-in for the Invector third-person template's characters: health, damage, death, the game's kill score, an AI that walks to its target (the player by default) unless its ragdoll is down, and whose colliders a death switches off.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using Invector.CharacterController;

namespace Invector
{
    [Serializable]
    public class vOnDeadEvent : UnityEvent<GameObject>
    {
        public new void Invoke(GameObject target)
        {
            var character = target.GetComponent<vCharacter>();
            if (character.isDead)
                return;
            character.isDead = true;
            character.OnDeath();
            base.Invoke(target);
        }
    }

    [Serializable]
    public class vOnReceiveDamage : UnityEvent<vDamage> { }

    public abstract class vCharacter : MonoBehaviour
    {
        public int maxHealth = 100;
        public float currentHealth;
        public bool isDead;
        public vOnDeadEvent onDead = new vOnDeadEvent();
        public vOnReceiveDamage onReceiveDamage = new vOnReceiveDamage();
        protected vDamage lastDamage;

        protected virtual void Start()
        {
            currentHealth = maxHealth;
        }

        protected virtual void Update()
        {
            if (!isDead && currentHealth <= 0)
                onDead.Invoke(gameObject);
        }

        /// <summary>
        /// hitReaction is ignored here, while Invector uses it to decide whether the character
        /// plays a hit reaction animation.
        /// </summary>
        public void TakeDamage(vDamage damage, bool hitReaction = true)
        {
            if (isDead)
                return;
            onReceiveDamage.Invoke(damage);
            lastDamage = damage;
            currentHealth -= damage.damageValue;
            if (currentHealth <= 0)
                onDead.Invoke(gameObject);
        }

        internal virtual void OnDeath() { }
    }

    public class v_AIController : vCharacter
    {
        public Transform target;
        public bool setScoreForKilledZombie;
        public int scoreForKill = 10;
        public float chaseSpeed = 1.5f, stopDistance = 1.2f;
        Transform player;

        protected override void Update()
        {
            base.Update();
            if (!target && !player)
                player = GameObject.FindWithTag("Player")?.transform;
            var goal = target ? target : player;
            var ragdoll = GetComponent<vRagdoll>();
            if (isDead || !goal || ragdoll && ragdoll.isActive)
                return;
            // The AI slides straight toward its goal on the ground plane and ignores obstacles,
            // whereas Invector's AI moves through a NavMeshAgent along a navmesh path.
            var way = goal.position - transform.position;
            way.y = 0;
            if (way.magnitude > stopDistance)
                transform.position += way.normalized * Mathf.Min(chaseSpeed * Time.deltaTime, way.magnitude - stopDistance);
        }

        internal override void OnDeath()
        {
            foreach (var collider in GetComponentsInChildren<Collider>())
                collider.enabled = false;
            if (!setScoreForKilledZombie)
                SetScoreForEnemy(lastDamage);
        }

        public void SetScoreForEnemy(vDamage damage, string nameWeapon = "", float bonus = 0f, bool needPlusKilledZombie = true)
        {
            if (nameWeapon == "" && damage != null && damage.sender)
            {
                var shooter = damage.sender.GetComponent<vShooterManager>();
                var weapon = shooter ? shooter.rWeapon : damage.sender.GetComponent<vShooterWeapon>();
                var melee = damage.sender.GetComponent<vMeleeWeapon>();
                if (weapon)
                    nameWeapon = weapon.nameWeapon;
                else if (melee)
                    nameWeapon = melee.nameWeapon;
            }
            GameStatistics.instance.AddZombieSurvivalPoints(Mathf.RoundToInt(scoreForKill * (1f + bonus)), nameWeapon, setScoreForKilledZombie, needPlusKilledZombie);
            if (needPlusKilledZombie)
                setScoreForKilledZombie = true;
        }
    }

    public class vRotateObject : MonoBehaviour
    {
        public Vector3 rotationSpeed;

        void Update()
        {
            transform.Rotate(rotationSpeed * Time.deltaTime);
        }
    }
}

namespace Invector.CharacterController
{
    [Serializable]
    public class vDamage
    {
        public int damageValue;
        public Transform sender;
        public Vector3 hitPosition;
        public int reaction_id;

        public vDamage(int value)
        {
            damageValue = value;
        }

        public void Hit(Collider collider)
        {
            var part = collider.GetComponentInParent<EnemyDetachedParts>();
            var character = collider.GetComponentInParent<vCharacter>();
            if (part)
                part.DamagePart(damageValue, this);
            if (character)
                character.TakeDamage(this);
        }
    }

    public class vThirdPersonController : vCharacter
    {
        public int baseMaxHealth = 100;
        public float maxStamina = 200f;
        public float currentStamina;

        protected override void Start()
        {
            base.Start();
            currentStamina = maxStamina;
        }
    }

    public class vRagdoll : MonoBehaviour
    {
        public float StabilizationTime;
        public bool isActive;

        /// <summary>
        /// Only raises a flag for StabilizationTime seconds and changes no rigidbodies or
        /// colliders, unlike Invector's vRagdoll, which hands the body over to physics.
        /// </summary>
        public void ActivateRagdoll()
        {
            isActive = true;
            StartCoroutine(Stabilize());
        }

        IEnumerator Stabilize()
        {
            yield return new WaitForSeconds(StabilizationTime);
            isActive = false;
        }
    }

    public class vMeleeWeapon : MonoBehaviour
    {
        public string nameWeapon;
        public vDamage damage = new vDamage(40);
        public float reach = 2f;
        public vOnHitEvent onHit = new vOnHitEvent();

        public void Attack()
        {
            v_AIController target = null;
            foreach (var ai in FindObjectsOfType<v_AIController>())
                if (!ai.isDead && Distance(ai.transform) <= reach && (!target || Distance(ai.transform) < Distance(target.transform)))
                    target = ai;
            if (!target)
                return;
            Collider collider = null;
            foreach (var c in target.GetComponentsInChildren<Collider>())
                if (c.enabled && !c.isTrigger && (!collider || (c.bounds.center - transform.position).sqrMagnitude < (collider.bounds.center - transform.position).sqrMagnitude))
                    collider = c;
            var hit = new vDamage(damage.damageValue * GetComponentInChildren<vHitBox>().damagePercentage / 100);
            hit.sender = transform;
            hit.hitPosition = collider.bounds.center;
            hit.Hit(collider);
            onHit.Invoke(new vHitInfo { targetCollider = collider });
        }

        float Distance(Transform other)
        {
            return Vector3.Distance(other.position, transform.root.position);
        }
    }

    public class vHitBox : MonoBehaviour
    {
        public int damagePercentage = 100;
    }

    public class vDestroyGameObject : MonoBehaviour
    {
        public float delay;

        void OnEnable()
        {
            Destroy(gameObject, delay);
        }
    }
}

public class vHitInfo
{
    public Collider targetCollider;
}

[Serializable]
public class vOnHitEvent : UnityEvent<vHitInfo> { }

public class vThirdPersonCamera : MonoBehaviour
{
    public float mouseSensitivity, controllerSensitivity, smoothCameraRotation;
    public bool invertY;

    void Start()
    {
        SetSensitivity();
        InvertMouse();
    }

    public void SetSensitivity()
    {
        mouseSensitivity = PlayerPrefs.GetFloat("Mouse Sensitivity", 50);
        controllerSensitivity = PlayerPrefs.GetFloat("Controller Sensitivity", 30);
        smoothCameraRotation = PlayerPrefs.GetFloat("Camera Smoothing", 100);
    }

    public void InvertMouse()
    {
        invertY = PlayerPrefs.GetInt("Invert Y", 0) == 1;
    }
}
