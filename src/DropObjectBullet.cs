/*
 * Serializable ammo drop entry: prefab, weight, ammo id, bought flag.
 */
using System;
using UnityEngine;

[Serializable]
public class DropObjectBullet {
	public GameObject prefab;
	public int weight;
	public int ammoId;
	public bool bought;
}
