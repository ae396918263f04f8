using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the text fields that RepairTrapPlayer fills every frame.
/// </summary>
public class RepairTrapInfoWindow : MonoBehaviour
{

    public Text trapName;
    public Text durabilityValueUI;
    public Text priceRepairValueUI;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
