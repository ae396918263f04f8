using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the total score every frame.
/// </summary>
public class SurvivalScoreBar : MonoBehaviour
{
    public Text scoreUI;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        scoreUI.text = GameStatistics.instance.totalScore.ToString();
    }
}
