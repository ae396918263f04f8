using UnityEngine;

/// <summary>
/// Destroys any object entering the trigger that carries a ZombieDead component.
/// </summary>
public class DestroyEnemyTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider enemy)
	{
		if (enemy.GetComponent<ZombieDead> ()) {
			Debug.Log ("DestroyEnemyTrigger");
			Destroy (enemy.gameObject);
		}
	}
}
