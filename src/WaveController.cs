/*
 * Runs the wave loop of a survival round. StartWave raises currentWave, sets the kill quota from
 * numberOfZombiesInWave and starts SpawnZombieCor. That coroutine restarts itself every second and
 * tops live enemies up to the per-wave cap until the quota is spawned and all of it is dead.
 * EndWave then closes the doors, opens the store, awards points and saves, and Update waits for
 * the new-wave input before it calls StartWave again. Both per-wave lists are read at currentWave
 * - 1, so each needs one entry per wave played.
 */
using Invector;
using Lean.Localization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
public class WaveController : MonoBehaviour
{
    public SpawnedObject[] enemyTypes;
    List<GameObject> spawnPoints;
    public Text currentWaveUI;
    public Text enemiesToEndWaveUI;
    SpawnPoint spawnPoint;
    public GameObject buildMenu;
    public Animator[] doors;
    public Text waveInfoUI;
    /// <summary>
    /// Wave number, 0 before the first wave; a value above 0 or horde mode at Start opens the store
    /// instead of starting a wave.
    /// </summary>
    public ObscuredInt currentWave = 0;
    float delayToCheackZombie = 1;
    /// <summary>
    /// Enemies of this wave not yet dead; it is set to the quota at each wave start and lowered by
    /// one on each EnemyDead call.
    /// </summary>
    ObscuredInt enemisToEndWave = 0;
    bool waveEnd = true;
    /// <summary>
    /// Extra max health per wave number, so at wave 3 each spawned enemy gets 150 more with the
    /// default of 50.
    /// </summary>
    public int multiplicationHealth = 50;
    public AudioSource mainStatueAudioSource;
    public Animator mainStatue;
    public GameObject blockShop, storeRoom;
    [HideInInspector]
    public bool canStartNewWave = false;
    public Training training;
    public GameObject storeTriggers;
    public AudioSource audioSource;
    public AudioSource ambientAudioSourceGameplay, ambientAudioSourceResult;
    public GenericInput newWave = new GenericInput("N", "A", "A");
    /// <summary>
    /// Starts true so the first wave can begin. StartWave does nothing while it is false and clears
    /// it itself, so a wave cannot start twice before EndWave sets it back.
    /// </summary>
    bool storeIsOpened = true;
    public GameObject messagePrefabPoint;
    public OpenMainMenu openMainMenu;
    public GameObject resultMenu;
    public bool testMode;
    public GameObject tutorialStartGO;
    public GameObject music;
    [HideInInspector]
    public List<v_AIController> allSpawnedZombies = new List<v_AIController>();

    public string leaderboardName, statisticFieldName;

    float period = 0.2f;
    float nextActionTime = 0.0f;
    float timePressed;
    /// <summary>
    /// Latest link of the self-restarting spawn coroutine, kept so EnemyDead can stop it.
    /// </summary>
    Coroutine spawnChain;

    public bool hordeMode;
    public List<int> maxZombiesOnScene = new List<int>();
    public List<int> numberOfZombiesInWave = new List<int>();
    private void OnEnable()
    {
        nextActionTime = Time.unscaledTime + period;
        GameStatistics.instance.leaderboardName = leaderboardName;
        GameStatistics.instance.statisticFieldName = statisticFieldName;
    }

    void Start()
    {
        waveEnd = false;

        if (currentWave == 0 && !hordeMode)
        {
            StartCoroutine(StartWave());
        }
        else
        {
            StartCoroutine(EndWave(false));
            currentWaveUI.text = currentWave.ToString();

        }
        // Spawn points are collected after the first StartWave has begun. That coroutine waits at
        // least 3.5 seconds before spawning, so the list is ready in time.
        spawnPoints = GameObject.FindGameObjectsWithTag("SpawnPoints").vToList();
    }

    IEnumerator SpawnZombieCor()
    {
        yield return new WaitForSeconds(delayToCheackZombie);
        // Null and dead entries are skipped, so only living spawned enemies count against the cap.
        int liveZombieOnScene = 0;
        for (int a = 0; a < allSpawnedZombies.Count; a++)
        {
            if (allSpawnedZombies[a] != null)
            {
                if (!allSpawnedZombies[a].isDead)
                {
                    liveZombieOnScene++;
                }
            }
        }
        if (liveZombieOnScene < maxZombiesOnScene[currentWave - 1])
        {
            // The target number of live enemies is the smaller of the cap and the enemies left in
            // the wave. With a cap of 5, 8 left and 2 alive, three are spawned; with 3 left and 2
            // alive, only one is.
            int maxSpawnEnemies = 0;
            if (enemisToEndWave < maxZombiesOnScene[currentWave - 1])
            {
                maxSpawnEnemies = enemisToEndWave;
            }
            else
            {
                maxSpawnEnemies = maxZombiesOnScene[currentWave - 1];
            }

            for (int i = 0; i < (maxSpawnEnemies - liveZombieOnScene); i++)
            {
                GameObject zombiePrefab = enemyTypes[GetRandomEnemy()].prefab;
                bool searchingPoint = true;
                while (searchingPoint)
                {
                    // Picks random points until a free one turns up, waiting half a second after
                    // every try, the successful one included.
                    spawnPoint = spawnPoints[Random.Range(0, spawnPoints.Count)].GetComponent<SpawnPoint>();
                    if (!spawnPoint.pointBusy)
                    {
                        searchingPoint = false;
                    }
                    yield return new WaitForSeconds(0.5f);
                }
                // Marks the point busy so later spawns in this loop pick another.
                spawnPoint.GetComponent<SpawnPoint>().pointBusy = true;
                GameObject zombieGO = Instantiate(zombiePrefab, spawnPoint.transform.position, zombiePrefab.transform.rotation);
                v_AIController zombieAi = zombieGO.GetComponent<v_AIController>();
                // Enemies scale with the wave. Melee damage rises by the wave number, and acid
                // damage is the wave minus 6 clamped to 2..100 (wave 10 gives 4, wave 7 gives 2).
                // After wave 12, electric damage grows by the wave minus 12, so wave 15 adds 3.
                zombieAi.maxHealth += multiplicationHealth * currentWave;
                allSpawnedZombies.Add(zombieGO.GetComponent<v_AIController>());
                if (zombieGO.GetComponent<vMeleeManager>())
                {
                    zombieGO.GetComponent<vMeleeManager>().defaultDamage.damageValue += currentWave;
                }
                if (zombieGO.GetComponentInChildren<AcidEnemyAttackController>())
                {
                    zombieGO.GetComponentInChildren<AcidEnemyAttackController>().damage = Mathf.Clamp(currentWave - 6, 2, 100);
                }
                if (zombieGO.GetComponentInChildren<ElectricEnemy>() && currentWave > 12)
                {
                    zombieGO.GetComponentInChildren<ElectricEnemy>().damage += currentWave - 12;
                }
            }
        }
        // The wave ends only after the full quota has been spawned and none of it is alive.
        if (allSpawnedZombies.Count >= numberOfZombiesInWave[currentWave - 1] && allSpawnedZombies.TrueForAll(z => z == null || z.isDead))
        {
            StartCoroutine(EndWave());
        }
        else
        {
            // Each pass starts the next one, which keeps the chain running until EndWave.
            spawnChain = StartCoroutine(SpawnZombieCor());
        }
    }

    IEnumerator ShowCurrentWave()
    {
        storeTriggers.SetActive(false);
        waveInfoUI.text = LeanLocalization.GetTranslationText("WAVE START");
        GetComponent<Animator>().Play("Attention Window Open");
        yield return new WaitForSeconds(2);
        GetComponent<Animator>().Play("Attention Window Close");
    }

    public void EnemyDead()
    {
        enemisToEndWave--;
        enemiesToEndWaveUI.text = enemisToEndWave.ToString();

        // Counts every AI controller in the scene with health above 0, not only the spawned list.
        int liveEnemies = 0;
        var allEnemy = FindObjectsOfType<v_AIController>();
        for (int a = 0; a < allEnemy.Length; a++)
        {
            if (allEnemy[a].currentHealth > 0)
            {
                liveEnemies++;
            }
        }
        // With nothing alive and one or two enemies left, the running chain is replaced by a fresh
        // one, which starts its one-second wait anew.
        if (liveEnemies == 0 && enemisToEndWave <= 2 && enemisToEndWave != 0)
        {
            StopCoroutine(spawnChain);
            spawnChain = StartCoroutine(SpawnZombieCor());
        }
    }

    /// <summary>
    /// Start calls this with needSave false for a loaded game or horde mode, which skips the saves
    /// and point awards of a finished wave.
    /// </summary>
    IEnumerator EndWave(bool needSave = true)
    {
        foreach (var door in doors)
            door.Play("Close small door");

        if (currentWave <= 1)
        {
            training.ShowStoreOpen();
        }

        // Wave 1 is saved at once; later waves save after the store has opened, about six seconds
        // in.
        if (currentWave == 1 && needSave)
        {
            FindObjectOfType<SaveManager>().SavePlayerData();
        }

        // Reaching wave 10 unlocks horde mode through PlayerPrefs.
        if (currentWave >= 10)
        {
            PlayerPrefs.SetInt("HordeModeOpen", 1);
        }

        canStartNewWave = true;
        storeTriggers.SetActive(true);

        // Points for wave 1 are given later in this coroutine, after a longer delay. A load past
        // wave 1 gives none, as its points were saved with the wave.
        if (currentWave > 1 && needSave)
        {
            if (!hordeMode)
            {
                StartCoroutine(ShowUpgradePoints(2));
            }
        }

        yield return new WaitForSeconds(2);

        music.GetComponent<AudioSourceController>().faded = true;
        // Fades the music over two seconds to a third of the volume its controller reports;
        // StartWave fades it back to that volume.
        music.GetComponent<AudioSource>().DOFade((music.GetComponent<AudioSourceController>().GetCurrentVolume(music.GetComponent<AudioSource>()) / 3), 2);
        audioSource.Play();
        if (!hordeMode)
        {
            waveInfoUI.text = LeanLocalization.GetTranslationText("WAVE CLEARED");
        }
        else
        {
            waveInfoUI.text = LeanLocalization.GetTranslationText("PREPARING FOR BATTLE");
        }
        GetComponent<Animator>().Play("Attention Window Open");

        yield return new WaitForSeconds(2);

        mainStatueAudioSource.Play();
        mainStatue.Play("Main Statue Open");
        blockShop.SetActive(false);
        storeRoom.SetActive(true);
        // Repair is offered only while the store is open; StartWave turns it off again.
        ActivateRepairTraps(true);

        yield return new WaitForSeconds(2);
        if (currentWave > 1 && needSave)
        {
            FindObjectOfType<SaveManager>().SavePlayerData();
        }
        GetComponent<Animator>().Play("Attention Window Close");

        ambientAudioSourceGameplay.Play();
        if (currentWave <= 1)
        {
            if (!hordeMode)
            {
                StartCoroutine(ShowUpgradePoints(4.3f));
            }
        }
        if (canStartNewWave)
        {
            // The build menu fades in only from the end of wave 2 on; after wave 1 it stays
            // hidden.
            if (currentWave > 1)
            {
                buildMenu.GetComponent<CanvasGroup>().alpha = 0;
                buildMenu.SetActive(true);
                buildMenu.GetComponent<CanvasGroup>().DOFade(1, 0.1f);
            }
            if (currentWave > 1)
            {
                canStartNewWave = true;
            }
        }
        storeIsOpened = true;
        if (currentWave > 1)
        {
            // After any wave past the first, the player's armor is restored.
            GameObject.FindGameObjectWithTag("Player").GetComponent<Armor>().RecoverArmor();
        }

        if (currentWave == 30)
        {
            SteamAchievements.SURVIVOR();
        }
    }

    /// <summary>
    /// Runs only while the store is open; otherwise it yields once and ends.
    /// </summary>
    IEnumerator StartWave()
    {
        if (storeIsOpened)
        {

            blockShop.SetActive(true);
            ActivateRepairTraps(false);
            if (currentWave == 0)
            {
                // The first wave waits 5 seconds when the "Tutorial Start" pref is still "No".
                // Otherwise it removes the tutorial object and waits 3.5 seconds. Later waves wait
                // 1 second.
                if (PlayerPrefs.GetString("Tutorial Start", "No") == "No")
                {
                    yield return new WaitForSeconds(5);
                }
                else
                {
                    Destroy(tutorialStartGO);
                    yield return new WaitForSeconds(3.5f);
                }
            }
            else
            {
                yield return new WaitForSeconds(1);
            }

            ambientAudioSourceGameplay.Stop();
            audioSource.Play();
            // Raised before the per-wave lists are read, so wave 1 reads index 0.
            currentWave++;
            StartCoroutine(ShowCurrentWave());
            yield return new WaitForSeconds(2);
            music.GetComponent<AudioSourceController>().faded = false;
            music.GetComponent<AudioSource>().DOFade(music.GetComponent<AudioSourceController>().GetCurrentVolume(music.GetComponent<AudioSource>()), 1);
            if (currentWave > 1)
            {
                mainStatueAudioSource.Play();
                mainStatue.Play("Main Statue Close");
            }

            StartCoroutine(DisableStore());
            buildMenu.SetActive(false);
            enemisToEndWave = numberOfZombiesInWave[currentWave - 1];
            foreach (var door in doors)
                door.Play("Open small door");

            // Clearing before the chain starts limits the end check in SpawnZombieCor to this
            // wave's enemies.
            allSpawnedZombies.Clear();
            spawnChain = StartCoroutine(SpawnZombieCor());
            enemiesToEndWaveUI.text = enemisToEndWave.ToString();
            currentWaveUI.text = currentWave.ToString();
            GameStatistics.instance.wave = currentWave;
            storeIsOpened = false;
        }
        else
            yield return null;
    }

    /// <summary>
    /// Hides the store room six seconds after a wave starts.
    /// </summary>
    IEnumerator DisableStore()
    {
        yield return new WaitForSeconds(6);
        storeRoom.SetActive(false);
    }

    /// <summary>
    /// Picks an enemy index by weight among the types unlocked at the current wave.
    /// </summary>
    public int GetRandomEnemy()
    {
        int possibleIndicesCount = 0;
        float reduce = 0;
        // During waves 6 to 11, weights below 100 are divided by this factor and truncated, unless
        // testMode is set.
        switch (currentWave)
        {
            case 6: reduce = 2; break;
            case 7: reduce = 1.8f; break;
            case 8: reduce = 1.5f; break;
            case 9: reduce = 1.4f; break;
            case 10: reduce = 1.2f; break;
            case 11: reduce = 1.1f; break;
        }

        // Only the count is taken, and the first that many entries are used, so enemyTypes must be
        // ordered by unlock wave.
        foreach (var enemy in enemyTypes)
        {
            if (enemy.wave <= currentWave)
            {
                possibleIndicesCount++;
            }
        }

        // At wave 7 with weights 100 and 40, the 40 becomes 40 / 1.8 = 22 after truncation and the
        // sum is 122. A roll of 0..99 returns 0, and 100..121 returns 1.
        var sum = 0;
        for (var index = 0; index < possibleIndicesCount; index++)
        {
            if (reduce != 0 && enemyTypes[index].weight < 100 && !testMode)
            {
                float weight = enemyTypes[index].weight;
                weight = weight / reduce;

                sum += (int)weight;
            }
            else sum += enemyTypes[index].weight;

        }

        // Integer Random.Range excludes the upper bound, so rnd stays below sum; a sum of 0
        // matches nothing and falls through to index 0.
        var rnd = UnityEngine.Random.Range(0, sum);
        var sum2 = 0;
        // This loop must apply the same weight rule as the first one, or its running totals would
        // not line up with the range rnd was drawn from.
        for (var index = 0; index < possibleIndicesCount; index++)
        {
            if (reduce != 0 && enemyTypes[index].weight < 100 && !testMode)
            {
                float weight = enemyTypes[index].weight;
                weight = weight / reduce;
                sum2 += (int)weight;
            }
            else sum2 += enemyTypes[index].weight;
            if (rnd < sum2)
                return index;
        }

        // This point should never be reached but to be safe
        return 0;
    }

    void Update()
    {
        if (!canStartNewWave)
        {
            return;
        }
        if (PlayerActions._playerActions.NewWave.WasPressed)
        {
            if (storeIsOpened)
            {
                // Presses within one unscaled second of the last accepted press are ignored. A
                // press made while BuildTraps reports building still restarts that window.
                if (Time.unscaledTime - timePressed > 1)
                {

                    timePressed = Time.unscaledTime;
                    if (!buildMenu.GetComponent<BuildTraps>().building)
                    {
                        waveEnd = false;
                        canStartNewWave = false;
                        StartCoroutine(StartWave());
                        buildMenu.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stops every coroutine on this component, the spawn chain and any running EndWave included,
    /// before the death sequence.
    /// </summary>
    public void StopWaves()
    {
        StopAllCoroutines();
        StartCoroutine(ShowResult());
    }

    /// <summary>
    /// Takes about 9.4 seconds: 4 before the death message, 4 with it shown, 1 more, then 0.4 while
    /// the result menu is prepared before it fades in.
    /// </summary>
    IEnumerator ShowResult()
    {
        GameStatistics.instance.InitSteamworks();
        GameStatistics.instance.GetStatBestSurvivalScore();
        openMainMenu.canOpenMainMenu = false;
        yield return new WaitForSeconds(4);
        GameStatistics.instance.storeStats = true;
        audioSource.Stop();
        audioSource.Play();
        waveInfoUI.text = LeanLocalization.GetTranslationText("YOU ARE DEAD");
        GetComponent<Animator>().Play("Attention Window Open");
        yield return new WaitForSeconds(4);
        GetComponent<Animator>().Play("Attention Window Close");
        GameStatistics.instance.GetLeaderBoardEntriesCount();
        GameStatistics.instance.GetCurrentPlayerPositionLeaderBoard();
        yield return new WaitForSeconds(1);
        resultMenu.SetActive(true);
        resultMenu.GetComponent<CanvasGroup>().alpha = 0;
        music.SetActive(false);
        resultMenu.GetComponent<ResultMenu>().InitResultMenu();
        GetComponent<CanvasGroup>().DOFade(0, 0.3f);

        yield return new WaitForSeconds(0.4f);
        resultMenu.GetComponent<CanvasGroup>().DOFade(1, 0.1f);
        // Player input is turned off and the cursor is freed so the result menu can be used.
        GameObject.FindGameObjectWithTag("Player").GetComponent<vShooterMeleeInput>().enabled = false;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    /// <summary>
    /// Grants one upgrade point after the delay and one skill point a second later, each with a
    /// message.
    /// </summary>
    IEnumerator ShowUpgradePoints(float delay)
    {
        yield return new WaitForSeconds(delay);
        UpgradeWeaponManager.instance.upgradePoints += 1;
        MessageManager.instance.ShowMessage(messagePrefabPoint, "1", true, true, "UPGRADE POINTS");
        yield return new WaitForSeconds(1);
        SkillManager.instance.skillPoints += 1;
        MessageManager.instance.ShowMessage(messagePrefabPoint, "1", true, true, "SKILL POINTS");
    }

    /// <summary>
    /// Enabling turns on the RepairTrapPlayer scripts and has each RepairTrapCollider check its
    /// health; disabling turns both kinds of component off.
    /// </summary>
    public void ActivateRepairTraps(bool _activate)
    {
        var repairScript = FindObjectsOfType<RepairTrapPlayer>();
        for (int a = 0; a < repairScript.Length; a++)
        {
            repairScript[a].enabled = _activate;
        }
        if (_activate == true)
        {
            var repair = FindObjectsOfType<RepairTrapCollider>();
            for (int a = 0; a < repair.Length; a++)
            {
                repair[a].CheackHealth();
            }
        }
        else
        {
            var repair = FindObjectsOfType<RepairTrapCollider>();
            for (int a = 0; a < repair.Length; a++)
            {
                repair[a].enabled = _activate;
            }
        }

    }
}
