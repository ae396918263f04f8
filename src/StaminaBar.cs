using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the stamina bar from the current and maximum stamina of the player.
/// </summary>
public class StaminaBar : MonoBehaviour
{
    public Image staminaFull;
    private Invector.CharacterController.vThirdPersonController thirdPersonController;

    // Start is called before the first frame update
    void Start()
    {
        thirdPersonController = GameObject.FindGameObjectWithTag("Player").GetComponent<Invector.CharacterController.vThirdPersonController>();
    }

    // Update is called once per frame
    void Update()
    {
        staminaFull.fillAmount = thirdPersonController.currentStamina / thirdPersonController.maxStamina;
    }
}
