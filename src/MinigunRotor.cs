using UnityEngine;
using Invector;

/// <summary>
/// Spins the barrel while the owner is shooting and resets it when they stop.
/// </summary>
public class MinigunRotor : MonoBehaviour 
{
	public vShooterManager shooterManager;

	// Use this for initialization
	void Start () 
	{
		shooterManager = transform.root.GetComponent<vShooterManager>();
	}

	// Update is called once per frame
	void Update () 
	{
		if (shooterManager.isShooting)
		{
			// 1200 degrees per second about the local forward axis.
			transform.Rotate (-Vector3.forward*Time.deltaTime*1200,Space.Self);
		}
		else transform.localEulerAngles = Vector3.zero;
	}
}
