// Stand-in for the Invector shooter/melee template: ammo stock, clips, shots, melee swings, and the player's shooter input.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Invector;
using Invector.CharacterController;

namespace Invector
{
    /// <summary>
    /// Each frame vShooterMeleeInput fires while the clip has rounds and shootFrequency has
    /// elapsed. ShootEffect deals random damage from minDamage to maxDamage inclusive to the
    /// nearest non-trigger hit outside the shooter's own root. Reload moves stock into the clip up
    /// to clipSize; for example, a 30-round clip holding 25 with 3 in stock takes all 3, leaving
    /// totalAmmo 0.
    /// </summary>
    [Serializable]
    public class vAmmo
    {
        public int ammoID;
        public int count;
    }

    [Serializable]
    public class vAmmoListData
    {
        public List<vAmmo> ammos = new List<vAmmo>();
    }

    public class vAmmoManager : MonoBehaviour
    {
        public vAmmoListData ammoListData = new vAmmoListData();
        public List<vAmmo> ammos = new List<vAmmo>();
        public bool needInitAmmos = true;

        void Start()
        {
            if (needInitAmmos)
                InitAmmos();
        }

        public void InitAmmos()
        {
            ammos = ammoListData.ammos.ConvertAll(a => new vAmmo { ammoID = a.ammoID, count = a.count });
        }
    }
}

[Serializable]
public class vOnChangeWeapon : UnityEvent<int> { }

public class vShooterManager : MonoBehaviour
{
    public vShooterWeapon rWeapon;
    public int totalAmmo;
    public bool isShooting;
    public vOnChangeWeapon onChangeWeapon = new vOnChangeWeapon();

    public void UpdateTotalAmmo(bool reload)
    {
        var ammo = rWeapon ? GetComponent<vAmmoManager>().ammos.Find(a => a.ammoID == rWeapon.ammoID) : null;
        if (ammo != null && reload)
        {
            int rounds = Mathf.Clamp(rWeapon.clipSize - rWeapon.ammoCount, 0, ammo.count);
            rWeapon.ammoCount += rounds;
            ammo.count -= rounds;
        }
        totalAmmo = ammo != null ? ammo.count : 0;
    }
}

public class vShooterWeapon : MonoBehaviour
{
    public string nameWeapon;
    public int ammoID;
    public int ammoCount;
    public int clipSize;
    public int minDamage, maxDamage;
    public float shootFrequency;
    public int equipID;
    public bool usingScope, hasScope;
    public Transform muzzle;
    public float range = 100f;
    public vOnHitEvent onHit = new vOnHitEvent();

    public void ShootEffect(Transform sender)
    {
        var origin = muzzle ? muzzle : transform;
        var target = default(RaycastHit);
        foreach (var hit in Physics.RaycastAll(origin.position, origin.forward, range))
            if (!hit.collider.isTrigger && hit.transform.root != transform.root && (!target.collider || hit.distance < target.distance))
                target = hit;
        var character = target.collider ? target.collider.GetComponentInParent<vCharacter>() : null;
        if (!target.collider || character && character.isDead)
            return;
        var damage = new vDamage(UnityEngine.Random.Range(minDamage, maxDamage + 1));
        damage.sender = sender ? sender : transform;
        damage.hitPosition = target.point;
        damage.Hit(target.collider);
        onHit.Invoke(new vHitInfo { targetCollider = target.collider });
    }
}

public class vShooterMeleeInput : MonoBehaviour
{
    public bool canShoot = true, canRoll = true, pause, isAiming, changeCameraState;
    public string customCameraState;
    public GenericInput shootInput = new GenericInput("Mouse0", "", ""), aimInput = new GenericInput("Mouse1", "", "");
    public GenericInput reloadInput = new GenericInput("R", "", ""), attackInput = new GenericInput("Mouse0", "", "");
    vShooterManager shooter;
    vMeleeManager melee;
    vCharacter character;
    float nextShotTime;

    void Start()
    {
        shooter = GetComponent<vShooterManager>();
        melee = GetComponent<vMeleeManager>();
        character = GetComponent<vCharacter>();
    }

    void Update()
    {
        var weapon = shooter.rWeapon;
        bool active = canShoot && !pause && !character.isDead;
        isAiming = active && aimInput.GetAxis() != 0;
        shooter.isShooting = active && weapon && weapon.ammoCount > 0 && shootInput.GetAxis() != 0;
        if (weapon)
            weapon.usingScope = isAiming && weapon.hasScope;
        if (shooter.isShooting && Time.time >= nextShotTime)
        {
            weapon.ammoCount--;
            nextShotTime = Time.time + weapon.shootFrequency;
            weapon.ShootEffect(transform);
        }
        if (active && weapon && reloadInput.GetButtonDown())
            shooter.UpdateTotalAmmo(true);
        if (active && !weapon && melee && melee.rightWeapon && attackInput.GetButtonDown())
            melee.rightWeapon.Attack();
    }
}

public class vMeleeManager : MonoBehaviour
{
    public vDamage defaultDamage = new vDamage(10);
    public vMeleeWeapon rightWeapon;
}
