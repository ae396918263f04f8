/*
 * Recolours a stage percentage display. FullyUpgraded(true) hides the upgrade arrow and tints the
 * value and description with upgradedColor. FullyUpgraded(false) shows the arrow and uses
 * canUpgradeColor.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SkillMenuPercen : MonoBehaviour 
{
	public Text precentValueUI;

	public Image upgradeArrowUI;
	public Color canUpgradeColor;
	public Color upgradedColor;

	public Text description;

	void Start()
	{
		
	}

	void Update()
	{
		
	}

	public void FullyUpgraded(bool upgraded)
	{
		if (upgraded) 
		{
			upgradeArrowUI.gameObject.SetActive (false);

			precentValueUI.color = upgradedColor;
			description.color = upgradedColor;
		} 
		else
		{
			upgradeArrowUI.gameObject.SetActive (true);
			precentValueUI.color = canUpgradeColor;
			description.color = canUpgradeColor;
		}
	}

}
