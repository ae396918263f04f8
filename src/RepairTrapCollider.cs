/*
 * Repair point for one trap. It prices the linked HealthTrap's missing health in proportion to
 * repairPrice, with a REPAIR-skill discount. RepairTrap charges PlayerData cash, awards survival
 * points and restores full health. CheackHealth keeps this component and repairIcon enabled only
 * while health is below max, so RepairTrapPlayer, which checks enabled, ignores undamaged traps.
 * OnEnable runs that check.
 */
using UnityEngine;

public class RepairTrapCollider : MonoBehaviour
{
	public HealthTrap healthTrap;   // Здоровье ловушки
    public GameObject repairIcon;  // Иконка ремонта
    public int survivalPointsForRepair;         // ОВ за ремонт ловушки
    public int repairPrice = 100;               // Базовая цена ремонта

    void Start()
    {
	}

	void OnEnable ()
	{
        CheackHealth();
	}

    void Update()
	{
	}

    public bool RepairTrap()                            // Ремонт
    {
        // Cash is compared as an int against the float price, and the cast at the deduction
        // truncates, so a price of 30.5 costs 30.
        if((int)PlayerData.instance.cash >= GetRepairPrice()) {

            PlayerData.instance.cash -= (int)GetRepairPrice(); // Списывание денег за ремонт

            GameStatistics.instance.CashSpent = (int)GetRepairPrice(); // Статистика потраченных денег

            // Points scale with the missing health. With survivalPointsForRepair 200 and maxHealth
            // 100, restoring 40 health awards 80 points.
            float points = (healthTrap.maxHealth - healthTrap.currentHealth) * ( survivalPointsForRepair / healthTrap.maxHealth);
            GameStatistics.instance.AddOtherSurvivalPoints((int)points, "scoreRepair");

            healthTrap.currentHealth = healthTrap.maxHealth;                            // ХП = 100%

            CheackHealth();

            return true;

        }
        return false;
    }
    public float GetTrapHealth()                        // Возвращает процент ХП
    {
        return healthTrap.currentHealth / healthTrap.maxHealth * 100;
    }
    public float GetRepairPrice()                       // Возвращает цену ремонта с учётом скилла
    {

        // The price is the missing share of health times repairPrice. For example, maxHealth 100,
        // currentHealth 60 and repairPrice 100 give 40. Stage 1 lowers this to 30 and stage 2 to
        // 20, while no skill or any other stage keeps 40.
        float repairPrice = (healthTrap.maxHealth - healthTrap.currentHealth) * (this.repairPrice / healthTrap.maxHealth);

        Skill skill = SkillManager.instance.skills.Find(x => x.skillName == "REPAIR");  // Получение ссылки на скилл

        if (skill != null)                                      // Если прокачан
        {
            switch (skill.currentStage)
            {
                case 1:                                         // 1-й этап -25%
                    repairPrice -= repairPrice * 0.25f;
                    break;
                case 2:                                         // 2-й этап -50%
                    repairPrice -= repairPrice * 0.5f;
                    break;
            }
        }
        return repairPrice;
    }

    public void CheackHealth()                                  // Проверка работы по ХП
    {
        if (healthTrap.maxHealth > healthTrap.currentHealth)    // Если кола надо ремонтировать
        {
            repairIcon.SetActive(true);
            this.enabled = true;
        }
        else
        {
            repairIcon.SetActive(false);
            this.enabled = false;
        }
    }
    private void OnDisable()
    {
        if(repairIcon)
        {
            repairIcon.SetActive(false);
        }
    }
}
