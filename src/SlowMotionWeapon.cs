/*
 * Sets Time.timeScale to 0.5 while this object's weapon is scoped and back to 1 afterwards. Other
 * time scales are left untouched.
 */
using UnityEngine;

public class SlowMotionWeapon : MonoBehaviour 
{
	vShooterWeapon weapon;

	void Start () 
	{
		weapon = GetComponent<vShooterWeapon> ();
	}

	void Update () 
	{
		if (weapon.usingScope && Time.timeScale == 1) 
		{
			Time.timeScale = 0.5f;
		}
		else if (!weapon.usingScope && Time.timeScale == 0.5f) 
		{
			Time.timeScale = 1f;
		}
	}
}
