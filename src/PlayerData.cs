/*
 * Keeps the player's cash in an anti-cheat obscured int behind a singleton: the first component to
 * start registers itself, otherwise the instance getter builds a PlayerData GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using CodeStage.AntiCheat.ObscuredTypes;


public class PlayerData : MonoBehaviour
{
    static PlayerData _instance;

    public ObscuredInt cash=1000000;

     
    // Use this for initialization
    void Start ()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public static PlayerData instance
    {
        get
        {
            if (_instance == null && !_instance)
            {
                GameObject go = new GameObject();
                go.name = "PlayerData";
                _instance = go.AddComponent<PlayerData>();
            }
            return _instance;
        }
    }
}
