/*
 * Switches the weapon's equip point and left-hand IK target between stored idle and aim poses, or
 * records those poses. In normal mode, Update applies the pose matching
 * vShooterMeleeInput.isAiming only when it differs from isIdle, so transforms are written once per
 * change. With isSetPoseMod on, no pose is applied. Instead, the current local transforms of both
 * objects are copied into the aim and/or idle fields every frame.
 */
using UnityEngine;

public class WeaponPoseController : MonoBehaviour 
{
	public Quaternion aimRotationEquipPoint;

	public Vector3 aimPositionEquipPoint;

	public Vector3 aimLeftHandIKPosition;

	public Quaternion aimLeftHandIKRotation;


	public Vector3 IdlePositionEquipPoint;

	public Quaternion IdleRotationEquipPoint;

	public Vector3 idleLeftHandPosition;

	public Quaternion idleLeftHandRotation;


	public GameObject defaultEquipPoint;

	public GameObject leftHandIK;

	bool isIdle;

	vShooterMeleeInput vshooterMeleeInput;

	public bool isSetPoseMod;

	public bool isSetPoseModAim;

	public bool isSetPoseModIdle;

	void Start () 
	{
		// Both are found under the root, so a DefaultEquipPoint child must exist. It replaces any
		// defaultEquipPoint set in the inspector, while leftHandIK must be assigned by hand.
		vshooterMeleeInput = transform.root.GetComponentInChildren<vShooterMeleeInput> ();
		defaultEquipPoint = transform.root.GetComponentInChildren<DefaultEquipPoint> ().gameObject;
		if (!isSetPoseMod) 
		{
			// Applying the idle pose here makes isIdle true from the first frame.
			this.SetIdlePos ();
		}
	}

	void Update () 
	{
		if (!isSetPoseMod) 
		{
			if (!vshooterMeleeInput.isAiming && !isIdle) 
			{
				this.SetIdlePos ();
				return;
			}
			else if (vshooterMeleeInput.isAiming && isIdle) 
			{
				this.SetAimPos ();
				return;
			}
		} 
		else 
		{
			if (isSetPoseModAim) 
			{
				// Aim and idle capture can both be on, and then both field sets store the same
				// transforms.
				aimPositionEquipPoint = defaultEquipPoint.transform.localPosition;
				aimRotationEquipPoint = defaultEquipPoint.transform.localRotation;

				aimLeftHandIKPosition = leftHandIK.transform.localPosition;
				aimLeftHandIKRotation = leftHandIK.transform.localRotation;
			}

			if (isSetPoseModIdle) 
			{
				IdlePositionEquipPoint = defaultEquipPoint.transform.localPosition;
				IdleRotationEquipPoint = defaultEquipPoint.transform.localRotation;

				idleLeftHandPosition = leftHandIK.transform.localPosition;
				idleLeftHandRotation = leftHandIK.transform.localRotation;
			}
		}
	}

	void SetIdlePos()
	{
		defaultEquipPoint.transform.localPosition = IdlePositionEquipPoint;
		defaultEquipPoint.transform.localRotation = IdleRotationEquipPoint;
		leftHandIK.transform.localPosition = idleLeftHandPosition;
		leftHandIK.transform.localRotation = idleLeftHandRotation;


		isIdle = true;
	}
		

	void SetAimPos()
	{
		defaultEquipPoint.transform.localPosition = aimPositionEquipPoint;
		defaultEquipPoint.transform.localRotation = aimRotationEquipPoint;

		leftHandIK.transform.localPosition = aimLeftHandIKPosition;
		leftHandIK.transform.localRotation = aimLeftHandIKRotation;

		isIdle = false;
	}
}
