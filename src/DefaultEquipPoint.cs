using UnityEngine;

/// <summary>
/// Marker component used to locate the weapon equip point.
/// </summary>
public class DefaultEquipPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
