/*
 * A pickup dropped by enemies. On start it drops onto the ground below, begins optional blinking,
 * becomes collectable after one second and schedules its own removal after destroyTime. When a
 * living player enters its trigger, the reward chosen by dropObjectType is applied: cash, health,
 * ammo, invulnerability or armor. A message is shown and score is added. The mesh is then hidden,
 * a sound plays and the root object is destroyed three seconds later. Update spins it
 * continuously.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class DropObject : MonoBehaviour {

	/// <summary>
	/// OnTriggerEnter matches each member by its name string, so renaming a member also means
	/// changing its case label.
	/// </summary>
	public enum DropObjectType {
		Cash_250,
		Cash_500,
		Cash_750,
		Medkit,
		Colt1911_Bullet_7,
		SMG_Bullet_30,
		Shotgun_Bullet_8,
		AK_12_Bullet_30,
		RPG_7_Bullet_1,
		M134_Bullet_50,
		AWP_Bullet_5,
		Invulnerability,
        Armor
    }
	public Vector3 rotationSpeed;								//Скорость вращения
	public LayerMask spawnGround = new LayerMask();				//По чему спавнится апаптечка
	public float spawnHeight = 0.3f;							//Высота над землей
	public float destroyTime = 20;								//Через сколько уничтожить апаптечку если ее не поднимут
	public DropObjectType dropObjectType = new DropObjectType(); //Тип падения с врагов
	public GameObject messagePrefab;							//Префаб с сообщением
	public bool needBlink = true;								//Если включено то мигает
	/// <summary>
	/// These renderers are disabled on pickup. For Invulnerability their GameObjects are also
	/// deactivated.
	/// </summary>
	public List<MeshRenderer> blinkMeshRenderers = new List<MeshRenderer> (); //Рендереры мигающих объектов
	public int scoreDrop = 4;									//Добавляемые очки за поднятую улучшайку 


	/// <summary>
	/// False for the first second after Start and again once picked up, so a repeated trigger entry
	/// cannot grant the reward twice.
	/// </summary>
	private bool canTake;
	/// <summary>
	/// Kept so a pickup can cancel the timed despawn and leave removal to DestroyAfterTake.
	/// </summary>
	private Coroutine waitToDestroy;
	public AudioSource audioSource;

	void Start(){
		if (needBlink) {
			StartCoroutine (Blink ());
		}
		StartCoroutine (WaitCanTake ());
		waitToDestroy = StartCoroutine (WaitToDestroy ());
		RaycastHit hit; 
		// Casts up to 10 units along the object's local down direction against spawnGround. On a
		// hit the object is placed spawnHeight above the hit point; otherwise it stays where it
		// was spawned.
		if (Physics.Raycast(transform.position, -transform.up, out hit, 10, spawnGround))
		{
			this.transform.position = new Vector3(hit.point.x, hit.point.y + spawnHeight, hit.point.z);
		}
	}

	private void OnTriggerEnter(Collider player){
		if (!canTake)
			return;
		// Only a collider carrying the player controller with health above zero collects; anything
		// else entering is ignored.
		if (player.GetComponent<Invector.CharacterController.vThirdPersonController> () && player.GetComponent<Invector.CharacterController.vThirdPersonController> ().currentHealth > 0) {
			switch (dropObjectType.ToString ()) {
			case "Cash_250":
				PlayerData.instance.cash += 250;
				MessageManager.instance.ShowMessage (messagePrefab, "250");
				break;
			case "Cash_500":
				PlayerData.instance.cash += 500;
				MessageManager.instance.ShowMessage (messagePrefab, "500");
				break;
			case "Cash_750":
				PlayerData.instance.cash += 750;
				MessageManager.instance.ShowMessage (messagePrefab, "750");
				break;
			case "Medkit":
				// The heal fraction of max health is 0.25 by default, 0.5 at MEDKIT stage 1 and
				// 1.0 at stage 2; other stages or a missing skill keep 0.25. Example: max 200,
				// current 120 and stage 1 give 120 + 100 = 220, clamped to 200, and the message
				// shows "50%".
				Skill medkitSkill = SkillManager.instance.skills.Find (x => x.skillName == "MEDKIT");
				float treatValue = 0.25f;
				if (medkitSkill != null) {
					switch (medkitSkill.currentStage) {
					case 1:
							treatValue = 0.5f;
						break;
					case 2:
							treatValue = 1.0f;
						break;
					}
				}
				player.GetComponent<Invector.CharacterController.vThirdPersonController> ().currentHealth = 
					Mathf.Clamp (player.GetComponent<Invector.CharacterController.vThirdPersonController> ().currentHealth + player.GetComponent<Invector.CharacterController.vThirdPersonController> ().maxHealth * treatValue, 0, (float)player.GetComponent<Invector.CharacterController.vThirdPersonController>().maxHealth);
				MessageManager.instance.ShowMessage (messagePrefab, (treatValue * 100).ToString () + "%");
				break;
			// Each ammo case passes an ammo id and a count to AddAmmo and shows the count with a
			// weapon label. It then asks the Player-tagged object's vShooterManager to refresh
			// totals; only the M134 case passes true.
			case "Colt1911_Bullet_7": 
				WeaponsManager.instance.AddAmmo (14, 7);
				MessageManager.instance.ShowMessageAddAmmo (messagePrefab, "7", "Colt M1911");
				GameObject.FindGameObjectWithTag( "Player").GetComponent<vShooterManager> ().UpdateTotalAmmo (false);
				break;
			case "SMG_Bullet_30": 
				WeaponsManager.instance.AddAmmo (28, 30);
				MessageManager.instance.ShowMessageAddAmmo (messagePrefab, "30", "SMG");
				GameObject.FindGameObjectWithTag("Player").GetComponent<vShooterManager> ().UpdateTotalAmmo (false);
				break;
			case "Shotgun_Bullet_8": 
				WeaponsManager.instance.AddAmmo (17, 8);
				MessageManager.instance.ShowMessageAddAmmo (messagePrefab, "8", "Shotgun");
				GameObject.FindGameObjectWithTag("Player").GetComponent<vShooterManager> ().UpdateTotalAmmo (false);
				break;
			case "AK_12_Bullet_30":
				WeaponsManager.instance.AddAmmo (13, 30);
				MessageManager.instance.ShowMessageAddAmmo (messagePrefab, "30", "AK-12");
				GameObject.FindGameObjectWithTag("Player").GetComponent<vShooterManager> ().UpdateTotalAmmo (false);
				break;
			case "RPG_7_Bullet_1":
				WeaponsManager.instance.AddAmmo (18, 1);
				MessageManager.instance.ShowMessageAddAmmo (messagePrefab, "1", "RPG-7");
				GameObject.FindGameObjectWithTag("Player").GetComponent<vShooterManager> ().UpdateTotalAmmo (false);
				break;
			case "M134_Bullet_50": 
				WeaponsManager.instance.AddAmmo (27, 50);
				MessageManager.instance.ShowMessageAddAmmo (messagePrefab, "50", "M134");
				GameObject.FindGameObjectWithTag("Player").GetComponent<vShooterManager> ().UpdateTotalAmmo (true);
				break;
			case "AWP_Bullet_5":
				WeaponsManager.instance.AddAmmo (19, 5);
				MessageManager.instance.ShowMessageAddAmmo (messagePrefab, "5", "AWP");
				GameObject.FindGameObjectWithTag("Player").GetComponent<vShooterManager> ().UpdateTotalAmmo (false);
				break;
			case "Invulnerability":
				MessageManager.instance.ShowMessage (messagePrefab, "", true, false, "Invulnerability");
				GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerBonuses> ().Activateinvulnerability ();
				foreach (var meshRenderer in blinkMeshRenderers) {
					meshRenderer.gameObject.SetActive (false);
				}
				break;
            case "Armor":
                GameObject.FindGameObjectWithTag("Player").GetComponent<Armor>().RecoverArmor();
                MessageManager.instance.ShowMessage(messagePrefab, "", true, false, "Armor");
                break;
            }
            // Runs after whichever reward case applied. Score is added and further pickups are
            // locked. The despawn timer is cancelled and the renderers are hidden, which keeps the
            // object alive, unseen, while audioSource plays.
            GameStatistics.instance.AddOtherSurvivalPoints (scoreDrop, "scoreDrop");
			canTake = false;
			StopCoroutine (waitToDestroy);
			foreach (var meshRenderer in blinkMeshRenderers) {
				meshRenderer.enabled = false;
			}
			audioSource.Play ();
			StartCoroutine (DestroyAfterTake ());
		}
	}

	private void Update () {
		transform.Rotate (rotationSpeed * Time.deltaTime, Space.World);
	}

	/// <summary>
	/// Same emission pulse as BlinkAndRotateObject, but with a fixed 2 s pause, so a cycle restarts
	/// every 2.5 s.
	/// </summary>
	private IEnumerator Blink(){
		foreach(MeshRenderer meshRenderer in blinkMeshRenderers){
			foreach (Material mat in meshRenderer.materials) {
				mat.DOColor( new Color(75f/255f, 75f/255f, 75f/255f), "_EmissionColor", 0.5f).SetEase(Ease.InOutQuad);
			}
		}
		yield return new WaitForSeconds (0.5f);
		foreach(MeshRenderer meshRenderer in blinkMeshRenderers){
			foreach (Material mat in meshRenderer.materials) {
				mat.DOColor( new Color(0, 0, 0), "_EmissionColor", 0.5f).SetEase(Ease.InOutQuad);
			}
		}
		yield return new WaitForSeconds (2f);
		StartCoroutine (Blink());
	}

	private IEnumerator WaitCanTake(){
		yield return new WaitForSeconds (1.0f);
		canTake = true;
	}

	private IEnumerator WaitToDestroy(){
		yield return new WaitForSeconds (destroyTime);
		// Destroys the whole root hierarchy, not just this component's object.
		Destroy (transform.root.gameObject);
	}

	/// <summary>
	/// The three-second delay lets the pickup sound play before the root hierarchy is destroyed.
	/// </summary>
	private IEnumerator DestroyAfterTake(){
		yield return new WaitForSeconds (3.0f);
		Destroy (transform.root.gameObject);
	}
}
