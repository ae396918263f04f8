using UnityEngine;

/// <summary>
/// Marker component: ElectricEnemy finds it in the target's children to end the lightning path
/// there.
/// </summary>
public class ElecticZombieEndPoin : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
