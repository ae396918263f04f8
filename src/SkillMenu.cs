/*
 * Shows details for the skill selected in a TableMenu and spends SkillManager points to upgrade
 * it. On enable, each table item's stage is copied from the matching SkillManager skill and its
 * fill is refreshed. ActivateSkillItem fills the name, stage counter, percentage and price panels
 * for the current cell. UpgradeSkill, triggered by the upgrade input, deducts the price, records
 * the new stage in SkillManager, redraws the panel and upgrades the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillMenu : MonoBehaviour 
{

	public Invector.GenericInput upgradeSkillButton = new Invector.GenericInput("B", "Start", "Start");

	public Text skillNameUI;
	public Text currentStageNumberUI;
	public Text allStageNumberUI;

	public Text currentStageDescription;
	public Text nextStageDescription;
	public SkillMenuPercen precentCurrentStage;
	public SkillMenuPercen precentNextStage;

	public GameObject nextStageWindow;


	public TableMenu tableMenu;

	public GameObject valueField;
	public Text skillPriceUI;
	public GameObject upgradeButtonUI;

	public PerksMachine perksMachine;

	public GameObject stagesInfoField;

	public AudioSource injectionSound;


	void OnEnable()
	{
		InitSkillMenu();

	}
		
	void Update()
	{
		
		if(upgradeSkillButton.GetButtonDown()) UpgradeSkill();

	}

	void InitSkillMenu()
	{
		for (int i = 0; i < tableMenu.rows.Count; i++) 
		{
			for (int a = 0; a < tableMenu.rows [i].items.Count; a++) 
			{
				// Every table item must carry a SkillMenuItem. Items with no matching skill keep
				// their current stage but are still re-initialised.
				var upgradeSkill = SkillManager.instance.skills.Find(x => x.skillName == tableMenu.rows[i].items[a].GetComponent<SkillMenuItem>().skillName);

				if(upgradeSkill != null)
				tableMenu.rows [i].items [a].GetComponent<SkillMenuItem> ().currentStage = upgradeSkill.currentStage;
				tableMenu.rows [i].items [a].GetComponent<SkillMenuItem> ().Init ();
			}

		}
	}

	SkillMenuItem GetCurrentSkillItem()
	{
		return tableMenu.rows [tableMenu.currentRow].items [tableMenu.currentItem].GetComponent<SkillMenuItem>();
	}

	public void ActivateSkillItem()
	{
		var skill = GetCurrentSkillItem ();

		skillNameUI.text = Lean.Localization.LeanLocalization.GetTranslationText(skill.skillName);

		if (CheackCanUpgrade (skill)) 
		{
			upgradeButtonUI.SetActive (true);
		}
		else 
		{
			upgradeButtonUI.SetActive (false);
		}

		// Shows the stage one-based; both branches give currentStage + 1, so stage 2 shows 3.
		if (skill.currentStage == 0)
		currentStageNumberUI.text = (1).ToString ();
		else
		currentStageNumberUI.text = (skill.currentStage+1).ToString ();


		allStageNumberUI.text = skill.percenUpgrade.Count.ToString ();


		currentStageDescription.text = Lean.Localization.LeanLocalization.GetTranslationText(skill.skillDescription);
		int currentPrecent=0;

		// Once fully upgraded, currentStage equals the count and would be out of range, so the
		// last percentage is shown and the counter is capped. For example, with 3 entries at stage
		// 3, index 2 is used and "3" is displayed.
		if (skill.percenUpgrade.Count == skill.currentStage) 
		{
			currentPrecent = skill.currentStage-1;	
			currentStageNumberUI.text = (skill.percenUpgrade.Count).ToString ();
		} 
		else 
		{
			currentPrecent = skill.currentStage;
		}

		if (skill.percenUpgrade [currentPrecent] > 0) 
		{
			precentCurrentStage.gameObject.SetActive (true);
			precentCurrentStage.precentValueUI.text = skill.percenUpgrade [currentPrecent] + "%";
		} 
		else 
		{
			precentCurrentStage.gameObject.SetActive (false);
		}


		// Branches on the number of stages left to buy. With 0 left, it hides price, next-stage
		// and stage info. With 1 left, it shows only that stage's price. With 2 or more, it also
		// previews percenUpgrade[currentStage + 1]. For example, 4 prices at stage 2 show
		// percenUpgrade[3].
		if (skill.priceForSkillStage.Count - skill.currentStage == 0) 
		{
			nextStageWindow.SetActive (false);
			precentCurrentStage.FullyUpgraded (true);
			valueField.SetActive (false);

			stagesInfoField.SetActive (false);
		}
		else if(skill.priceForSkillStage.Count - skill.currentStage < 2)
		{
			nextStageWindow.SetActive (false);
			skillPriceUI.text = skill.priceForSkillStage [skill.currentStage].ToString ();
			precentCurrentStage.FullyUpgraded (false);
			stagesInfoField.SetActive (true);
			valueField.SetActive (true);
		}
		else if(skill.priceForSkillStage.Count - skill.currentStage >= 2)
		{
			nextStageWindow.SetActive (true);
			precentCurrentStage.FullyUpgraded (false);
			valueField.SetActive (true);


			nextStageDescription.text = Lean.Localization.LeanLocalization.GetTranslationText(skill.skillDescription);
			precentNextStage.precentValueUI.text = skill.percenUpgrade [skill.currentStage + 1]+"%";
			skillPriceUI.text = skill.priceForSkillStage [skill.currentStage].ToString ();

			stagesInfoField.SetActive (true);
		}

	}

	public void UpgradeSkill()
	{
		var skill = GetCurrentSkillItem ();

		if (CheackCanUpgrade (skill)) 
		{
			// Survival score gains 60 per skill point spent, so a price of 3 adds 180. The price
			// is read before currentStage is incremented.
			GameStatistics.instance.AddOtherSurvivalPoints (skill.priceForSkillStage [skill.currentStage]*60, "scoreUpgradeSkills");

			SkillManager.instance.skillPoints -= skill.priceForSkillStage [skill.currentStage];
			// AddSkill receives the new one-based stage and the percentage of the stage just
			// bought.
			SkillManager.instance.AddSkill (skill.skillName, skill.currentStage+1, skill.percenUpgrade [skill.currentStage]);
			skill.currentStage++;
			skill.Init ();

			ActivateSkillItem ();
		
			// set injection
			perksMachine.MakeInjection ();
			injectionSound.Play ();

			GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerSkillUpgrade> ().UpgradePlayer ();

			// The achievement call happens only when this purchase reached the last stage.
			if (skill.percenUpgrade.Count == skill.currentStage) 
			{
				SteamAchievements.UpgradeSkill (skill.skillName);
			}
		}

	}

	/// <summary>
	/// An upgrade is allowed only while a priced stage remains and skillPoints covers it. For
	/// example, stage 2 with 3 prices needs priceForSkillStage[2] points.
	/// </summary>
	bool CheackCanUpgrade(SkillMenuItem skillMenuItem)
	{
		if (skillMenuItem.currentStage < skillMenuItem.priceForSkillStage.Count) 
		{
			if (SkillManager.instance.skillPoints >= skillMenuItem.priceForSkillStage[skillMenuItem.currentStage]) return true;
			else return false;
		}
		else return false;


	}
}
