/*
 * Collects survival points per weapon and per activity category, sums them into a total, and
 * pushes that total to a Steam user stat and a Steam leaderboard. Start registers the singleton,
 * and InitSteamworks creates the Steam callbacks that every later step depends on. The read path
 * runs GetStatBestSurvivalScore, then OnUserStatsReceived loads the stored best and looks up the
 * leaderboard. OnLeaderboardFindResult then uploads only when the current total beats that best,
 * and the upload result refreshes the entry count and rank. Separately, Update writes the stat
 * whenever storeStats is set.
 */
using System.Collections.Generic;
using UnityEngine;

using Steamworks;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Profiling;
using UnityEngine.SceneManagement;


public class GameStatistics : MonoBehaviour
{
    /// <summary>
    /// Filled only by InitSteamworks; these stay null when Steam was not initialized.
    /// </summary>
    protected Callback<UserStatsReceived_t> m_UserStatsReceived;
    protected Callback<UserStatsStored_t> m_UserStatsStored;

    static GameStatistics _instance;

    [Header("StatisticAllWeaponOfGame")]
	public List<WeaponStatistics> weaponStatistics = new List<WeaponStatistics>();
	/// <summary>
	/// Per-activity point totals, raised in this class only through AddOtherSurvivalPoints, with
	/// the matching field name as the key.
	/// </summary>
	public ObscuredInt scoreWorkbench = 0;
	public ObscuredInt scoreUpgradeSkills = 0;
	public ObscuredInt scoreDrop = 0;
    public ObscuredInt scoreShop = 0;
    public ObscuredInt scoreRepair = 0;
    public ObscuredInt scoreBuilding = 0;
    public ObscuredInt cashSpent = 0;
    public ObscuredInt wave = 0;
    public ObscuredInt zombieKilled = 0;
    /// <summary>
    /// Running sum of every point award, including Bomber points and unknown category names, so it
    /// can exceed GetTotalSurvivalScore.
    /// </summary>
    public ObscuredInt totalScore = 0;

    /// <summary>
    /// Filled from the Steam stat named statisticFieldName once stats arrive, then compared with
    /// the current total to decide whether to upload.
    /// </summary>
    public int bestSurvivalScore;

    public ObscuredInt allInLeaderboard = 0;
    /// <summary>
    /// Global rank of the local player, kept as text; it is left unchanged when a download fails.
    /// </summary>
    public string currentPositionInLeaderboard;

    /// <summary>
    /// Steam stat API name used for both SetStat and GetUserStat.
    /// </summary>
    public string statisticFieldName;

    public string leaderboardName;

    CGameID m_GameID;

    /// <summary>
    /// Zero until OnLeaderboardFindResult stores a found handle; the upload and refresh steps check
    /// for zero to skip work before that.
    /// </summary>
    SteamLeaderboard_t m_SteamLeaderboard;

    private CallResult<LeaderboardFindResult_t> OnLeaderboardFindResultCallResult;

    private CallResult<LeaderboardScoresDownloaded_t> OnLeaderboardScoresDownloadedCallResult;

    private CallResult<LeaderboardScoreUploaded_t> OnLeaderboardScoreUploadedCallResult;

    private SteamLeaderboardEntries_t m_SteamLeaderboardEntries;

    /// <summary>
    /// Set true to request a stat write; Update clears it only after StoreStats succeeds.
    /// </summary>
    public bool storeStats = false;
    

    // Use this for initialization
    void Start()
    {
        // The first component to start becomes the singleton; a later one leaves it in place but
        // still registers its own Steam callbacks.
        if (_instance == null)
        {
            _instance = this;
        }
        InitSteamworks();
    }

    /// <summary>
    /// Assigning adds to the running total rather than replacing it: setting 250 and then 100
    /// leaves 350, and the achievement check receives 350.
    /// </summary>
    public int CashSpent
    {
        get
        {
            return cashSpent;
        }
        set
        {
            cashSpent += value;
            SteamAchievements.CashSpent(cashSpent);
        }
    }

    public void InitSteamworks()
    {
        // Without Steam, every callback field stays null, so the leaderboard calls that use them
        // need this to have succeeded first.
        if (SteamManager.Initialized == false)
            return;

        // Создаем новый объект структуры с индексом программы
       m_GameID= new CGameID(SteamUtils.GetAppID());
        // Создаем делегат, который будет вызван при получении статистики
        m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);

        m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);

        OnLeaderboardFindResultCallResult = CallResult<LeaderboardFindResult_t>.Create(OnLeaderboardFindResult);

        OnLeaderboardScoresDownloadedCallResult = CallResult<LeaderboardScoresDownloaded_t>.Create(OnLeaderboardScoresDownloaded);
        OnLeaderboardScoreUploadedCallResult = CallResult<LeaderboardScoreUploaded_t>.Create(OnLeaderboardScoreUploaded);

    }

    public static GameStatistics instance
    {
        get
        {
            // When no component has registered, a new GameObject carrying this component is
            // created; its own Start runs later and calls InitSteamworks.
            if (_instance == null && !_instance)
            {
                GameObject go = new GameObject();
                go.name = "GameStatistics";
                _instance = go.AddComponent<GameStatistics>();
            }
            return _instance;
        }
    }

    void Update()
    {
        // Setting and storing the stat repeats every frame until StoreStats returns true, so a
        // failed store is retried on the next frame.
        if (storeStats)
        {
            SteamUserStats.SetStat(statisticFieldName, GetTotalSurvivalScore());
            bool Success = SteamUserStats.StoreStats();
            if (Success)
            {
                storeStats = false;
            }
         }
    }

    public void AddOtherSurvivalPoints(int survivalPoints, string scoreName)
    {
        // Unknown scoreName values match no case but still raise totalScore.
        switch (scoreName)
        {
            case "scoreWorkbench":
                scoreWorkbench += survivalPoints;
                break;
            case "scoreUpgradeSkills":
                scoreUpgradeSkills += survivalPoints;
                break;
            case "scoreDrop":
                scoreDrop += survivalPoints;
                break;
            case "scoreRepair":
                scoreRepair += survivalPoints;
                // This is checked on every repair award, so once the repair total reaches 1000
                // (for example 950 plus 60), each further award calls the achievement again.
                if (scoreRepair >= 1000)
                {
                    SteamAchievements.REPAIRMAN();
                }
                break;
            case "scoreShop":
                scoreShop += survivalPoints;
                break;
            case "scoreBuilding":
                scoreBuilding += survivalPoints;
                break;

        }
            totalScore += survivalPoints;
    }

    /// <summary>
    /// Registers a weapon with zero score and zero kills only if no entry with that name exists, so
    /// duplicates are not added.
    /// </summary>
    public void AddWeaponStatistics(string nameWeapon)
    {
        WeaponStatistics statistic = weaponStatistics.Find(x => x.nameWeapon == nameWeapon);
        if (statistic == null)
        {
            weaponStatistics.Add(new WeaponStatistics(nameWeapon, 0, 0));
        }
    }
    public void AddZombieSurvivalPoints(int survivalPoints, string nameWeapon, bool setScoreForKilledZombie, bool needPlusKilledZombie)
    {
        // Bomber points go only into totalScore, with no weapon entry or kill count, so they never
        // appear in GetTotalSurvivalScore.
        if (nameWeapon == "Bomber")
        {
            totalScore += survivalPoints;
        }
        else
        {
            WeaponStatistics statistic = weaponStatistics.Find(x => x.nameWeapon == nameWeapon);
            if (statistic == null)
            {
                // A new weapon entry starts with one kill whatever the two flags say, while the
                // global zombieKilled still follows the flags.
                weaponStatistics.Add(new WeaponStatistics(nameWeapon, survivalPoints, 1));
            }
            else
            {
                statistic.survivalScore += survivalPoints;
                // A kill is counted only when setScoreForKilledZombie is false and
                // needPlusKilledZombie is true; any other combination adds points alone.
                if (!setScoreForKilledZombie && needPlusKilledZombie)
                {
                    statistic.zombieKilled += 1;
                }
            }
            if (nameWeapon == "M134")
            {
                // Incremented on every M134 call, including calls that count no kill.
                SteamAchievements.M134KilledZombie++;
                if (SteamAchievements.M134KilledZombie >= 1000)
                {
                    SteamAchievements.LARGESCALE_GAME();
                }
            }
            if (!setScoreForKilledZombie && needPlusKilledZombie)
            {
                zombieKilled += 1;
            }
            // Reported with the current count on every non-Bomber call, even when no kill was
            // added.
            SteamAchievements.KillZombies(zombieKilled);
            totalScore += survivalPoints;
        }
    }

    /// <summary>
    /// Sums each weapon's survivalScore plus the six category totals. For example, weapons with 300
    /// and 200 points and a workbench total of 50 give 550.
    /// </summary>
    public int GetTotalSurvivalScore()
    {
        int tempTotalScore = 0;

        foreach (WeaponStatistics weaponStatistic in weaponStatistics)
        {
            tempTotalScore += weaponStatistic.survivalScore;
        }
        tempTotalScore += scoreWorkbench;
        tempTotalScore += scoreUpgradeSkills;
        tempTotalScore += scoreDrop;
        tempTotalScore += scoreShop;
        tempTotalScore += scoreRepair;
        tempTotalScore += scoreBuilding;

        return tempTotalScore;
    }

    /// <summary>
    /// Only starts the request; the result arrives in OnUserStatsReceived, which continues the
    /// leaderboard chain.
    /// </summary>
    public void GetStatBestSurvivalScore()
    {
        if (SteamManager.Initialized == false)
            return;

        // Запрос статистики
        SteamUserStats.RequestCurrentStats();
    }

    /// <summary>
    /// Writes the current total at once, unlike the storeStats flag, which keeps retrying in
    /// Update.
    /// </summary>
    public void SetStatBestSurvivalScore()
    {
        bool Success = SteamUserStats.SetStat(statisticFieldName, GetTotalSurvivalScore());
        SteamUserStats.StoreStats();
    }

    void OnUserStatsReceived(UserStatsReceived_t pCallback)
    {
        if (SteamManager.Initialized == false)
            return;

        // Проверка , это ли программа создала данный обратный вызов события
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            if (pCallback.m_eResult == EResult.k_EResultOK)// смотрим результат проверки
            {
                // Статистика получена
                SteamUserStats.GetUserStat(SteamUser.GetSteamID(), statisticFieldName, out bestSurvivalScore);
                // The leaderboard lookup starts only after the stored best is loaded, so
                // OnLeaderboardFindResult compares against the fresh value.
                instance.InitLeaderboar(leaderboardName);
            }
            else
            {
                Debug.Log("RequestStats - failed, " + pCallback.m_eResult);
            }
        }
    }
    void OnUserStatsStored(UserStatsStored_t pCallback)
    {
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            if (pCallback.m_eResult == EResult.k_EResultOK)
            {
                Debug.Log("StoreStats - success");
            }
            else
            {
                Debug.Log("StoreStats - failed, " + pCallback.m_eResult);
            }
        }
    }

    public void InitLeaderboar(string leaderboardName /*База лидеров */)
    {
        
        // The lookup is asynchronous and needs the call result created in InitSteamworks;
        // OnLeaderboardFindResult receives the handle.
        SteamAPICall_t handle = SteamUserStats.FindLeaderboard(leaderboardName);
       OnLeaderboardFindResultCallResult.Set(handle);
    }
    private void OnLeaderboardFindResult(LeaderboardFindResult_t pCallback, bool bIOFailure)
    {
        if (SteamManager.Initialized == false)
            return;

        // A zero handle or a zero found flag both mean the board does not exist, and the stored
        // handle stays as it was.
        if (pCallback.m_hSteamLeaderboard.m_SteamLeaderboard == 0 || pCallback.m_bLeaderboardFound == 0)
        {
           Debug.LogError("There is no Leaderboard found");
        }
        else
        {
            Debug.Log("Lederboar found");
            m_SteamLeaderboard = pCallback.m_hSteamLeaderboard;
            // A stored best of 1200 with a current total of 1500 uploads 1500; a total of 900
            // uploads nothing.
            if (bestSurvivalScore < GetTotalSurvivalScore())
            {
                UploadScoreToLeaderboar();
            }
        }
    }

    public void UploadScoreToLeaderboar()
    {
        // Does nothing until a leaderboard handle has been found.
        if (m_SteamLeaderboard.m_SteamLeaderboard != 0)
        {
            Debug.Log("Значение выгружено в лидер боард");
            // OnLeaderboardScoreUploaded then refreshes the entry count and rank.
            SteamAPICall_t handle = SteamUserStats.UploadLeaderboardScore(m_SteamLeaderboard, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate, instance.GetTotalSurvivalScore(), null, 0);
            OnLeaderboardScoreUploadedCallResult.Set(handle);
        }
    }

    public void GetLeaderBoardEntriesCount()
    {
        // Reads the count synchronously from the cached leaderboard, so it returns a real count
        // only after a handle has been found.
        allInLeaderboard = SteamUserStats.GetLeaderboardEntryCount(m_SteamLeaderboard);
    }

    public void GetCurrentPlayerPositionLeaderBoard()
    {
         // Asking for just the local user's entry means the downloaded set has at most one row.
         CSteamID[] pCSteamIDUsers = { SteamUser.GetSteamID() };
         SteamAPICall_t handle = SteamUserStats.DownloadLeaderboardEntriesForUsers(m_SteamLeaderboard, pCSteamIDUsers, pCSteamIDUsers.Length);
         OnLeaderboardScoresDownloadedCallResult.Set(handle);
    }

    private void OnLeaderboardScoresDownloaded(LeaderboardScoresDownloaded_t pCallback, bool bIOFailure)
    {
        m_SteamLeaderboardEntries = pCallback.m_hSteamLeaderboardEntries;
        LeaderboardEntry_t leaderboardEntry;
        // Index 0 is the local user's entry; if it is missing or the call failed, the previous
        // rank text is kept.
        bool bSuccess = SteamUserStats.GetDownloadedLeaderboardEntry(m_SteamLeaderboardEntries, 0, out leaderboardEntry, null, 0);
        if (bSuccess && !bIOFailure)
            currentPositionInLeaderboard = leaderboardEntry.m_nGlobalRank.ToString();
    }

    private void OnLeaderboardScoreUploaded(LeaderboardScoreUploaded_t pCallback, bool bIOFailure)
    {
        // The handle is checked again, so a completed upload refreshes the count and rank only for
        // a found board.
        if (m_SteamLeaderboard.m_SteamLeaderboard != 0)
        {
            GetLeaderBoardEntriesCount();

            GetCurrentPlayerPositionLeaderBoard();
        }
    }

}
