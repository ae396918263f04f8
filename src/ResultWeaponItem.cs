/*
 * Holds the Text and Image fields of one result row. Init fills in the translated title without
 * uppercasing it, logs that title, and sets the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultWeaponItem : MonoBehaviour
{
    public Image imageUI;
    public Text titleUi;
    public Text zombieKilledUI;
    public Text survivalScoreUi;
    public Text amoutUI;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Init(string weaponName, Sprite weaponImage)
    {
        titleUi.text = Lean.Localization.LeanLocalization.GetTranslationText(weaponName);
        Debug.Log(titleUi.text);
        imageUI.overrideSprite = weaponImage;
    }
}
