/*
 * Shows the player's health as a fill bar and a number. The bar divides current health by the
 * controller's maxHealth. The number is a percentage of baseMaxHealth, read once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeBar : MonoBehaviour
{
    public Image lifeBarFull;
    public Text lifeBarValue;
    private Invector.CharacterController.vThirdPersonController thirdPersonController;
    private float baseLife;

    // Start is called before the first frame update
    void Start()
    {
        thirdPersonController = GameObject.FindGameObjectWithTag("Player").GetComponent<Invector.CharacterController.vThirdPersonController>();
        // Captured once in Start, so later changes to baseMaxHealth don't affect the shown number.
        baseLife = thirdPersonController.baseMaxHealth;
    }

    // Update is called once per frame
    void Update()
    {
        lifeBarFull.fillAmount = thirdPersonController.currentHealth / (float)thirdPersonController.maxHealth;
        if (thirdPersonController.currentHealth>0)
        {
            // Truncated percentage of base health. Example: 75 health with baseLife 150 shows 50.
            // It can exceed 100 when current health is above the base.
            lifeBarValue.text = ((int)(thirdPersonController.currentHealth*100 / baseLife)).ToString();
        }
        else
        {
            // Health at or below zero always shows 0, so no negative number appears.
            lifeBarValue.text = 0.ToString();
        }
        
    }
}
