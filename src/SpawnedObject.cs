/*
 * Serializable spawn entry: a prefab with an integer weight and wave.
 */
using UnityEngine;

[System.Serializable]
public class SpawnedObject
{
	public GameObject prefab;
	public int weight;
	public int wave;
}
