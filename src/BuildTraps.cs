using Invector;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


/// <summary>
/// Drives build mode: toggles it, places the selected trap, and awards score, statistics and
/// achievement counters per placement.
/// </summary>
public class BuildTraps : MonoBehaviour
{
	BuildingSmartSystem buildingSystem;											
	public GameObject ghostPrefabBuilding1;										
	public GameObject ghostPrefabBuilding2;										
	public GameObject ghostPrefabBuilding3;
	public GameObject ghostPrefabBuilding4;										
	public GameObject ghostPrefabBuilding5;										
																					
	public GameObject trapPrefabBuilding1;															
	public GameObject trapPrefabBuilding2;																
	public GameObject traptPrefabBuilding3;	
	public GameObject traptPrefabBuilding4;											
	public GameObject traptPrefabBuilding5;										
	[HideInInspector]	
	public bool building;																
	public LayerMask buildingLayrs;														
	Transform player;																
	string curNameBuilding;															
	public GameObject buildingFloor;												
	public WaveController waveController;												
	/// <summary>
	/// Indexed by SelectBuiling as 0 Turret, 1 Flamethrower, 2 Deadly Spinner, 3 Zombie Grinder, 4
	/// Barricade, so it needs at least five entries.
	/// </summary>
	public List<Sprite> builingImages = new List<Sprite>();							
	public Image buildingIcon;															// Иконка постройки
	public GameObject buildingTipsGO;												// Подсказки постройки (канвас группа, как заходишь в режим постройки)
	public Text buildingAmount;															// Текст для количества построект
	public CanvasGroup enterToBuildMod;												// Подсказка "Нажмите Б, чтобы зайти в режим постройки"
	public CanvasGroup startNewWave;													// Подсказка "Нажмите Б, чтобы начать следующую волну"
	
	public AudioSource audioSource;
	/// <summary>
	/// Degrees per second around the vertical axis; at 60 fps, 700 gives about 11.7 degrees per
	/// frame.
	/// </summary>
	public float rotationSpeed = 700f;												
    public GenericInput buildMenu = new GenericInput("B", "Start", "Start");		
	public GenericInput rotateBuilding = new GenericInput("B", "Start", "Start");   
	public GenericInput confirmBuilding = new GenericInput("B", "Start", "Start");  
	bool canBuild = true; 															
	bool circularMenuOpen;															
	
	void Start ()
	{
		// find the building system																		
		buildingSystem = GameObject.Find("Building Smart System").GetComponent<BuildingSmartSystem>();					
	}


	public void CanBuild(bool _canbuild)
	{
		// The canvas shows while building is allowed; the same flag gates the confirm press in
		// Update.
		GetComponent<Canvas>().enabled = _canbuild;
		canBuild = _canbuild;
	}

	public void CircularMenuIsOpen(bool open)
	{
		circularMenuOpen = open;
	}

	void OnEnable()
	{
		// create a instance of player																					
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	void Update()
	{	
		// While the circular menu is open, the whole Update is skipped, including the build-mode
		// toggle and rotation.
		if(circularMenuOpen)
			return;
		// обработка строительного меню
		if (PlayerActions._playerActions.BuildMode.WasPressed)
		{
			if (!building)
			{		
				// если еще нет строительного режима, то включаем
				audioSource.Play();
				BuildModOn();
			}
			else
			{
				// иначе выключаем
				audioSource.Play();
				BuildModOff();
			}
		}
		// Confirming and rotating only run inside build mode.
		if(!building)
			return;

		// проверка на постройку
		
		// if press confirm to build
		if (PlayerActions._playerActions.BuildTrap.WasPressed && canBuild)
		{
			// confirm the build in the current place using the player selected prefab
			buildingSystem.ConfirmBuild(curNameBuilding);
			// refresh building amount texts
			buildingIcon.GetComponentInChildren<Text>().text = BuildingManager.instance.GetTrapByName(curNameBuilding).amount.ToString();
			// pause building mod if no trap left
			if((int)BuildingManager.instance.GetTrapByName(curNameBuilding).amount <= 0)
			{
				// Building stops once stock reaches zero, but this placement is still counted and
				// scored below.
				buildingSystem.StopBuild();
			}

			// считает количество построек
			// Так же подсчёт очков за строительство
			GameStatistics.instance.weaponStatistics.Find(x => x.nameWeapon == curNameBuilding).amount++;
			// Score per placement: Barricade 1, Turret 5, Zombie Grinder 20, Flamethrower 15,
			// Deadly Spinner 30. The names must match those passed to SelectBuiling.
			switch (curNameBuilding)
			{
				case "Barricade":
					{
						// очки за выжития при строительстве(тут заграждения)
						GameStatistics.instance.AddOtherSurvivalPoints(1, "scoreBuilding");
						SteamAchievements.buildBarricades++;
						// The check uses equality, so the unlock call runs only on the placement
						// that brings the counter to exactly 100, not on later ones.
						if(SteamAchievements.buildBarricades == 100)
						{
							SteamAchievements.I_LOVE_BARRICADES();
						}
					}
					break;
				case "Turret":
					{
						GameStatistics.instance.AddOtherSurvivalPoints(5, "scoreBuilding");
					}
					break;
				case "Zombie Grinder":
					{
						GameStatistics.instance.AddOtherSurvivalPoints(20, "scoreBuilding");
						SteamAchievements.buildZombieGrinder++;
						if(SteamAchievements.buildZombieGrinder == 4)
						{
							SteamAchievements.ZOMBIE_GRINDER();
						}
					}
					break;
				case "Flamethrower":
					{
						GameStatistics.instance.AddOtherSurvivalPoints(15, "scoreBuilding");
						SteamAchievements.buildFlamethrower++;
						if(SteamAchievements.buildFlamethrower == 10)
						{
							SteamAchievements.PYROMANIAC();
						}
					}
					break;
				case "Deadly Spinner":
					{
						GameStatistics.instance.AddOtherSurvivalPoints(30, "scoreBuilding");
						SteamAchievements.buildDeadlySpinner++;
						if(SteamAchievements.buildDeadlySpinner == 2)
						{
							SteamAchievements.DEADLY_SPINNER();
						}
					}
					break;
			}
		}

		// вращение установленной постройки
		// if press Rotate 
		if (PlayerActions._playerActions.RotateTrap.IsPressed)
		{
			// rotate the current building                                                                                                    
			buildingSystem.currentBuilding.transform.Rotate(Vector3.down * Time.deltaTime * rotationSpeed);
		}
	}
	//  Удаление постройки
	void RemoveBuilding()
	{
		// create a forward vector as ray direction
		Vector3 fwd = player.transform.TransformDirection(Vector3.forward);
		// create a raycast and hit information
		RaycastHit hit;
		// show the raycast ray in the scene view. not necessary
		Debug.DrawRay(new Vector3(player.transform.position.x, player.transform.position.y + 1, player.transform.position.z), fwd, Color.green, 0.1f);
		// if the raycast hit something
		if (Physics.Raycast(new Vector3(player.transform.position.x, player.transform.position.y + 1, player.transform.position.z), fwd, out hit, 2, buildingLayrs))
		{																					
			
			print(hit.collider.name);
		}
	}

	/// <summary>
	/// Called by the circular menu. An unknown name starts no build but still becomes
	/// curNameBuilding.
	/// </summary>
	public void SelectBuiling (string nameBuilding)
	{
		curNameBuilding = nameBuilding;
		switch (nameBuilding)
		{
			case "Turret":
				buildingSystem.StartBuild(ghostPrefabBuilding1, trapPrefabBuilding1);		
				buildingIcon.overrideSprite = builingImages[0];								
				break;																		
			case "Flamethrower":
				buildingSystem.StartBuild(ghostPrefabBuilding2, trapPrefabBuilding2);		
				buildingIcon.overrideSprite = builingImages[1];
				break;
			case "Deadly Spinner":
				// Deadly Spinner uses the slot 4 prefabs but image index 2, and Zombie Grinder
				// uses slot 3 with image 3; keep prefab and image order in step.
				buildingSystem.StartBuild(ghostPrefabBuilding4, traptPrefabBuilding4);		
				buildingIcon.overrideSprite = builingImages[2];
				break;	
			case "Zombie Grinder":
				buildingSystem.StartBuild(ghostPrefabBuilding3, traptPrefabBuilding3);		
				buildingIcon.overrideSprite = builingImages[3];
				break;
			case "Barricade":
				buildingSystem.StartBuild(ghostPrefabBuilding5, traptPrefabBuilding5);		
				buildingIcon.overrideSprite = builingImages[4];
				break;
		}
		// начинаем постройку
		buildingIcon.GetComponent<CanvasGroup>().DOFade(1, 0.1f);
		// Shows the remaining stock on the icon; confirming a placement refreshes it too.
		buildingIcon.GetComponentInChildren<Text>().text = BuildingManager.instance.GetTrapByName(curNameBuilding).amount.ToString();
		// close the player selection menu
		GetComponent<OpenCircularMenu>().CloseMenu();
	}
	// Меню строительства
	public void BuildModOn ()
	{
		// turn off the repairs of the traps
		waveController.ActivateRepairTraps(false);
		// disable menu																												
		FindObjectOfType<OpenMainMenu>().needUseTagIgnore = true;
		
		// turn on the floor to show where you can build																	
		buildingFloor.SetActive(true);
		// turn on the circular menu to build
		GetComponent<OpenCircularMenu>().enabled = true;
		// get instantce of player
		GameObject pl = GameObject.FindGameObjectWithTag("Player");
		// set the camera to build mode
		pl.GetComponent<vShooterMeleeInput>().customCameraState = "Building";
		// turn on the building camera
		pl.GetComponent<vShooterMeleeInput>().changeCameraState = true;
		// block player shooting
		pl.GetComponent<vShooterMeleeInput>().canShoot = false;
		// disable the ability to hide weapons
		pl.GetComponent<OpenCircularMenu>().enabled = false;
		// block from flying forward
		pl.GetComponent<vShooterMeleeInput>().canRoll = false;
		// set a bool to know that the player is in building mode
		building = true;
		// close wave count
		waveController.GetComponent<CanvasGroup>().DOFade(0, 0.1f);
		// open the build tips
		buildingTipsGO.GetComponent<CanvasGroup>().DOFade(1, 0.1f);			
		
		// Закрываем справку о входе в режим строительства
		enterToBuildMod.DOFade(0, 0.1f);
		// Закрываем справку о начале новой волны
		startNewWave.DOFade(0, 0.1f);
	}
	// выход из режима строительства
	public void BuildModOff ()
	{
		// turn back on repair traps
		waveController.ActivateRepairTraps(true);
		// enable menu																											
		FindObjectOfType<OpenMainMenu>().needUseTagIgnore = false;
		// turn off the floor to show where you can build																	 
		buildingFloor.SetActive(false);
		// turn off the circular menu to build
		GetComponent<OpenCircularMenu>().enabled = false;
		// get instantce of player
		GameObject pl = GameObject.FindGameObjectWithTag("Player");
		// turn off the building camera
		pl.GetComponent<vShooterMeleeInput>().changeCameraState = false;
		// allow player shooting
		pl.GetComponent<vShooterMeleeInput>().canShoot = true;
		// enable the ability to hide weapons
		pl.GetComponent<OpenCircularMenu>().enabled = true;
		// allow rolling
		pl.GetComponent<vShooterMeleeInput>().canRoll = true;
		// set a bool to know that the player is not in building mode
		building = false;
		// stop the building
		if (buildingSystem)																							
		{
			// stop the buidling options
			buildingSystem.StopBuild();
		}

		// hide the build icon
		buildingIcon.GetComponent<CanvasGroup>().DOFade(0, 0.1f);
		// close the tips
		buildingTipsGO.GetComponent<CanvasGroup>().DOFade(0, 0.1f);										
		
		// open the wave count
		waveController.GetComponent<CanvasGroup>().DOFade(1, 0.1f);
		
		// открываем справку о входе в режим строительства
		enterToBuildMod.DOFade(1, 0.1f);
		// открываем справку о начале новой волны
		startNewWave.DOFade(1, 0.1f);
	}
}
