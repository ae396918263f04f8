/*
 * Keeps the ammo HUD in sync with the player's shooter manager. Start looks up the vShooterManager
 * on the object tagged Player, and Update then copies the total ammo and the current clip count
 * into the two text fields every frame while a right-hand weapon is set. WeaponChange is called
 * from outside with a weapon id and switches the ammo icon. For one id it shows the infinity
 * sprite and placeholder text instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AmmoBarController : MonoBehaviour
{
    /// <summary>
    /// Resolved once in Start; Update dereferences it every frame, so a Player-tagged object with a
    /// vShooterManager must exist before this component starts.
    /// </summary>
    vShooterManager shooterManager;
    public Image infinitySprite;
    public Image ammoImage;
    public Text allAmmoUI;
    public Text clipAmmoUI;
    /// <summary>
    /// Indexed 0 to 5 by WeaponChange, so the list needs at least six sprites.
    /// </summary>
    public List<Sprite> ammoSprites=new List<Sprite>();
    void Start()
    {
        shooterManager = GameObject.FindGameObjectWithTag("Player").GetComponent<vShooterManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // While no right-hand weapon is set, the texts keep whatever WeaponChange last wrote, such
        // as "--" for id 105.
        if (shooterManager.rWeapon)
        {
            allAmmoUI.text = shooterManager.totalAmmo.ToString();

            clipAmmoUI.text = shooterManager.rWeapon.ammoCount.ToString();
        }
    }
    public void WeaponChange(int idWeapon)
    {
        // The infinity sprite is hidden first, so only the id 105 branch leaves it visible.
        infinitySprite.gameObject.SetActive(false);
        switch (idWeapon)
        {
            case 14:
                ammoImage.overrideSprite = ammoSprites[1];
                break;
            case 28:
                ammoImage.overrideSprite = ammoSprites[2];
                break;
            case 17:
                ammoImage.overrideSprite = ammoSprites[3];
                break;
            case 13:
                ammoImage.overrideSprite = ammoSprites[4];
                break;
            // Ids 13, 19 and 27 share sprite index 4.
            case 19:
                ammoImage.overrideSprite = ammoSprites[4];
                break;
            case 18:
                ammoImage.overrideSprite = ammoSprites[5];
                break;
            case 27:
                ammoImage.overrideSprite = ammoSprites[4];
                break;
            case 105:
                allAmmoUI.text = "--";
                clipAmmoUI.text = string.Empty;
                ammoImage.overrideSprite = ammoSprites[0];
                infinitySprite.gameObject.SetActive(true);
                break;
            // Unlisted ids keep the previous icon but still hide the infinity sprite.
            default:
                break;
        }
    }
}
