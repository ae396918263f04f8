/*
 * Shows one game statistic in a Text. The string paramName picks which GameStatistics value is
 * written, once at Start and again whenever SetParamField is called, as ResultTabController does
 * on tab activation.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultParamField : MonoBehaviour
{
    /// <summary>
    /// Must equal one of the case labels in SetParamField.
    /// </summary>
    public string paramName;
    public Text valueField;
    // Use this for initialization
    void Start()
    {
       SetParamField();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetParamField()
    {
        // The match is exact and case-sensitive; a name with no matching case leaves the text
        // unchanged.
        switch (paramName)
        {
            case "scoreWorkbench":
                {
                    valueField.text = GameStatistics.instance.scoreWorkbench.ToString();
                    break;
                }
            case "scoreUpgradeSkills":
                {
                    valueField.text = GameStatistics.instance.scoreUpgradeSkills.ToString();
                    break;
                }
            case "scoreDrop":
                {
                    valueField.text = GameStatistics.instance.scoreDrop.ToString();
                    break;
                }
            case "scoreShop":
                {
                    valueField.text = GameStatistics.instance.scoreShop.ToString();
                    break;
                }
            case "scoreRepair":
                {
                    valueField.text = GameStatistics.instance.scoreRepair.ToString();
                    break;
                }
            case "scoreBuilding":
                {
                    valueField.text = GameStatistics.instance.scoreBuilding.ToString();
                    break;
                }
            case "cashSpent":
                {
                    valueField.text = GameStatistics.instance.cashSpent.ToString();
                    break;
                }
            case "wave":
                {
                    valueField.text = GameStatistics.instance.wave.ToString();
                    break;
                }
            case "zombieKilled":
                {
                    valueField.text = GameStatistics.instance.zombieKilled.ToString();
                    break;
                }
            // This shows the stored totalScore field, while bestSurvivalScore compares against
            // GetTotalSurvivalScore() instead.
            case "totalScore":
                {
                    valueField.text = GameStatistics.instance.totalScore.ToString();
                    break;
                }
            case "bestSurvivalScore":
                {
                    // Shows the larger of this run's total survival score and the stored best.
                    // With 1200 now and 900 stored it shows 1200; with 800 now it shows 900.
                    if(GameStatistics.instance.GetTotalSurvivalScore() > GameStatistics.instance.bestSurvivalScore)
                    {
                        valueField.text = GameStatistics.instance.GetTotalSurvivalScore().ToString();
                    }
                    else
                    {
                        valueField.text = GameStatistics.instance.bestSurvivalScore.ToString();
                    }
                    break;
                }
            case "worldRank":
                {
                    // Rich text: the player's position is bold and coloured, followed by " / " and
                    // the number of entries, so position 15 among 300 reads 15 / 300.
                    valueField.text = "<color=#701A1AFF><b>"+GameStatistics.instance.currentPositionInLeaderboard+"</b></color>" + " / " + GameStatistics.instance.allInLeaderboard;
                    break;
                }
        }
    }
}
