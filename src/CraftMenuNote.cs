/*
 * Holds two serializable classes describing one upgrade level of a weapon or a trap, and a
 * component that shows a note by writing localized title and description into two UI texts.
 */
using Invector.CharacterController;
using Lean.Localization;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class WeaponUpgradeLevel
{
  [HideInInspector]
  public string title = string.Empty;
  public int damage;
  public int fireRate;
  public int magazinCapacity;
  public int bulletStock;
  public int currentUpgradeLevel;
  /// <summary>
  /// Each level costs one upgrade point unless set otherwise.
  /// </summary>
  public int upgradePointsPrice = 1;
  public int survivalPoints;
}

[System.Serializable]
public class TrapUpgradeLevel
{
  [HideInInspector]
  public string title = string.Empty;
  public int durability;
  public int damage;
  public int currentUpgradeLevel;
  public int upgradePointsPrice = 1;
  public int survivalPoints;
}

public class CraftMenuNote : MonoBehaviour {
  public Text titleUI;
  public Text noteUI;

	// Use this for initialization
	void Start ()
  {		
	}

  public void SetNote(string title, string description)
  {
    // Both arguments are translation keys looked up through LeanLocalization, not display text.
    titleUI.text = LeanLocalization.GetTranslationText(title);
    noteUI.text = LeanLocalization.GetTranslationText(description);
  }
}
