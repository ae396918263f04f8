/*
 * Holds one skill's name, description, per-stage prices and percentages, and its current stage.
 * Init sets fillImage to the fraction of stages bought; for example, stage 2 of 4 prices gives
 * 0.5.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SkillMenuItem : MonoBehaviour 
{
	public string skillName;
	public string skillDescription;

	[HideInInspector]
	public int currentStage;

	[HideInInspector]
	public SkillMenu skillMenu;

	public List<int> priceForSkillStage = new List<int>();

	public List<int> percenUpgrade = new List<int>(); 

	public Image fillImage;

	void Start()
	{
		
	}

	public void Init()
	{
			fillImage.fillAmount = (float)currentStage/(float)priceForSkillStage.Count;
	}

	public void Activate()
	{
		

	}

	public void FillImage()
	{

	}

}
