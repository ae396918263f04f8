/*
 * Serializable pairing of an animator controller with an integer weight.
 */
using UnityEngine;

[System.Serializable]
public class EnemyAnimator
{
	public RuntimeAnimatorController animator;
	public int weight;
}
