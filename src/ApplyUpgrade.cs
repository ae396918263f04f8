using Invector;
using UnityEngine;

/// <summary>
/// Bridges the workbench input, from either the button or the UI, to the selected menu item.
/// </summary>
public class ApplyUpgrade : MonoBehaviour {
  [HideInInspector]
  public WorkbenchMenuItem workbenchMenuItem;
  public GenericInput applyUpgradeButton = new GenericInput("A", "Start", "Start");

  // Use this for initialization
  void Start ()
  {		
	}
	
	// Update is called once per frame
	void Update ()
  {
    // workbenchMenuItem is hidden from the inspector, so it must be assigned before the first
    // press.
    if(applyUpgradeButton.GetButtonDown())
    {
      workbenchMenuItem.Apply();
    }
	}

  public void Apply()
  {
    workbenchMenuItem.Apply();
  }
}
