/*
 * Serializable pairing of a drop prefab with an integer weight.
 */
using System;
using UnityEngine;

[Serializable]
public class DropObjectOther {
    public GameObject prefab;
    public int weight;
    
}
