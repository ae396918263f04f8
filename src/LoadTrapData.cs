using System;
using UnityEngine;

/// <summary>
/// Maps a saved trap's name to the prefab SaveManager instantiates for it.
/// </summary>
[Serializable]
public class LoadTrapData
{
    public string trapName;
    public GameObject prefab;
}
