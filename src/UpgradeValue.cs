/*
 * Toggles an upgrade stat slot between an empty placeholder and a shown value: SetEmptyValue hides
 * the listed objects and shows the placeholder, while SetValue reverses that and writes the text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeValue : MonoBehaviour
{
  public GameObject emptyValueUI;
  public List<GameObject> disableObjects = new List<GameObject>();
  public Text valueUI;

	// Use this for initialization
	void Start ()
  {		
	}

  public void SetEmptyValue()
  {
    foreach (var o in disableObjects)
    {
      o.SetActive(false);
    }
    emptyValueUI.SetActive(true);
  }

  public void SetValue(string value)
  {
    foreach (var o in disableObjects)
    {
      o.SetActive(true);
    }
    emptyValueUI.SetActive(false);
    
    valueUI.text = value;
  }
}
