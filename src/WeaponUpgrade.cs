/*
 * Applies stored upgrade levels from the UpgradeWeaponManager singleton to this object's
 * components each time it is enabled, chosen by which components are present. A melee weapon gets
 * hitbox damage, a shooter weapon without HealthTrap gets damage and clip size, and a HealthTrap
 * gets durability plus type-specific damage. Entries are matched by title against the weapon name
 * or trapName, and nothing changes when no entry matches.
 */
using Invector.CharacterController;
using UnityEngine;

public class WeaponUpgrade : MonoBehaviour
{
  // Use this for initialization
  void Start ()
  {		
	}

  private void OnEnable()
  {
    Upgrade();
  }
 
  // Update is called once per frame
  void Update ()
  {		
	}

  public void Upgrade()
  {
    // The checks run in this order, so an object with both vShooterWeapon and HealthTrap is
    // handled as a trap.
    if(GetComponent<vMeleeWeapon>())
    {
      var weapon = UpgradeWeaponManager.instance.weaponUpgrade.Find(x => x.title == GetComponent<vMeleeWeapon>().nameWeapon);
      if(weapon != null)
      {
        GetComponentInChildren<vHitBox>().damagePercentage = weapon.damage;
      }
    }
    else if (GetComponent<vShooterWeapon>() && !GetComponent<HealthTrap>())
    {
      var weapon = UpgradeWeaponManager.instance.weaponUpgrade.Find(x => x.title == GetComponent<vShooterWeapon>().nameWeapon);
      if (weapon != null)
      {
        // Min and max are set equal, so upgraded shots deal a fixed damage.
        GetComponent<vShooterWeapon>().minDamage = weapon.damage;
        GetComponent<vShooterWeapon>().maxDamage = weapon.damage;
        GetComponent<vShooterWeapon>().clipSize = weapon.magazinCapacity;
        switch (weapon.title)
        {
          case "Colt M1911":
            // Only a fireRate of exactly 120 sets the shot interval to 0.3; any other value leaves
            // shootFrequency unchanged.
            if (weapon.fireRate == 120)
            {
              GetComponent<vShooterWeapon>().shootFrequency = 0.3f;
            }
            else
              return;
            break;
          case "SMG":
            break;

          case "Shotgun":
            break;
          case "AK-12":
            break;
          case "RPG-7":
            break;
          case "AWP":
            break;
          case "M134":
            break;
        }
      }
    }
    else if(GetComponent<HealthTrap>())
    {
      var trap = UpgradeWeaponManager.instance.trapUpgrade.Find(x => x.title == GetComponent<HealthTrap>().trapName);
      if (trap != null)
      {
        // Example: a trap at 500/500 upgraded to durability 700 becomes 700/700, while a damaged
        // one at 300/500 becomes 300/700.
        if (GetComponent<HealthTrap>().maxHealth == GetComponent<HealthTrap>().currentHealth)
        {
          GetComponent<HealthTrap>().maxHealth = trap.durability;
          GetComponent<HealthTrap>().currentHealth = trap.durability;
        }
        else
        { 
          GetComponent<HealthTrap>().maxHealth = trap.durability;
        }
        switch (trap.title)
        {
          case "Barricade":
            break;
          case "Turret":
            GetComponent<vShooterWeapon>().minDamage = trap.damage;
            GetComponent<vShooterWeapon>().maxDamage = trap.damage;
            break;
          case "Flamethrower":
            // Upgrade damage 50, 60 or 70 maps to flame damage 2300, 2600 or 2900; any other value
            // leaves Firegun damage as it is.
            switch (trap.damage)
            {
              case 50:
                GetComponent<Firegun>().damage = 2300;
                break;
              case 60:
                GetComponent<Firegun>().damage = 2600;
                break;
              case 70:
                GetComponent<Firegun>().damage = 2900;
                break;
            }
            break;
          case "Zombie Grinder":
            break;
          case "Deadly Spinner":
            break;
        }
      }
    }
  }

  void increaseBulletStock(int maxStock, string weaponName)
  {
    foreach (var bullet in FindObjectsOfType<StoreItemAmmo>())
    {
      if(bullet.title == weaponName)
        bullet.maxStock = maxStock;
    }
  }

}
