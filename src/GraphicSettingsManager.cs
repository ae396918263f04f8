using UnityEngine;

/// <summary>
/// Exposes only a changed flag for other scripts to read.
/// </summary>
public class GraphicSettingsManager : MonoBehaviour
{
  public bool SettingsChanged = false;

  // Use this for initialization
  void Start ()
  {
		
	}
	
	// Update is called once per frame
	void Update ()
  {
		
	}
}
