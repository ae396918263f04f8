/*
 * Each frame this casts a ray 2 units forward from one unit above the tagged player, against
 * masksBuilding. If the ray hits a collider with an enabled RepairTrapCollider, it fills
 * repairTrapInfoWindow with the health percent, the repair price and the localized, upper-cased
 * trap name, and it blocks rolling. A press of Use or RepairConsole then tries RepairTrap, playing
 * repairSound on success or notEnoughMoney otherwise. With no hit, the window is hidden and
 * rolling is allowed again. A hit without that component changes neither, and a disabled one only
 * hides the window.
 */
using Invector;
using Lean.Localization;
using UnityEngine;

public class RepairTrapPlayer : MonoBehaviour
{
	public LayerMask masksBuilding;
    public RepairTrapInfoWindow repairTrapInfoWindow;
    Transform player;
    vShooterMeleeInput shooterMeleeInput;
    public AudioSource audioSource;
    public AudioClip repairSound;
    public AudioClip notEnoughMoney;
    public GenericInput repairTrap = new GenericInput("B", "Start", "Start");
    void Start()
    {
        // canRoll is changed on the vShooterMeleeInput of this object, not on the tagged player
        // found in OnEnable.
        shooterMeleeInput = GetComponent<vShooterMeleeInput>();
    }
    void OnEnable()
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	void Update()
	{
		// создание вектора
		Vector3 fwd = player.transform.TransformDirection(Vector3.forward);
        // создание Raycast
		RaycastHit hit;
        // Отображение луча
		Debug.DrawRay(new Vector3(player.transform.position.x, player.transform.position.y + 1, player.transform.position.z), fwd, Color.green, 0.1f);
        // Проверка попадания луча
        if (Physics.Raycast(new Vector3(player.transform.position.x, player.transform.position.y + 1, player.transform.position.z), fwd, out hit, 2, masksBuilding))
        {
            // Есть ли на этом предмете скрипт ремонта?
            if (hit.collider.GetComponent<RepairTrapCollider>() != null)
            {
                // Включён ли он?
                if (hit.collider.GetComponent<RepairTrapCollider>().enabled)
                {
                    // показ инфы
                    repairTrapInfoWindow.gameObject.SetActive(true);
                    // Both values are cast to int, which truncates them, so 62.9 percent shows as
                    // 62.
                    repairTrapInfoWindow.durabilityValueUI.text = ((int)hit.collider.GetComponent<RepairTrapCollider>().GetTrapHealth()).ToString();
                    repairTrapInfoWindow.priceRepairValueUI.text = ((int)hit.collider.GetComponent<RepairTrapCollider>().GetRepairPrice()).ToString();
                    // Проверка имени ловушки
                    repairTrapInfoWindow.trapName.text = LeanLocalization.GetTranslationText(hit.collider.GetComponent<RepairTrapCollider>().healthTrap.trapName).ToUpper();
                    // Блокировка кувырка
                    shooterMeleeInput.canRoll = false;
                    // Нажатие кнопки ремонта
                    if (PlayerActions._playerActions.Use.WasPressed || PlayerActions._playerActions.RepairConsole.WasPressed)
                    {
                        // ремонт
                        if (hit.collider.GetComponent<RepairTrapCollider>().RepairTrap())
                        {
                            // The sound is stopped before the clip is swapped, so the new sound
                            // starts from the beginning even if another clip was playing.
                            audioSource.Stop();
                            audioSource.clip = repairSound;
                            audioSource.Play();
                        }
                        else{
                            audioSource.Stop();
                            audioSource.clip = notEnoughMoney;
                            audioSource.Play();
                        }
                    }
                }
                else
                {
                    // Скрыть окно ремонта
                    repairTrapInfoWindow.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // Разблокировка кувырка
            shooterMeleeInput.canRoll = true;
            // Скрыть окно ремонта
            repairTrapInfoWindow.gameObject.SetActive(false);
        }
    }

    private void OnDisable()
    {
        // Unity objects compare as false once destroyed, so this also skips a window that no
        // longer exists.
        if(repairTrapInfoWindow)
        {
            repairTrapInfoWindow.gameObject.SetActive(false);
        }
    }
}
