using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Redraws the money every frame from the player data.
/// </summary>
public class CashControllerUI : MonoBehaviour
{

    public Text cashUI;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        cashUI.text = PlayerData.instance.cash.ToString();
    }
}
