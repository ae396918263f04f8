// Stand-in for the SteamManager helper script of Steamworks.NET: reports the client as initialized and pumps its callbacks each frame.
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    static SteamManager instance;

    public static bool Initialized
    {
        get
        {
            if (SteamAPI.initialized && !instance) new GameObject("SteamManager").AddComponent<SteamManager>();
            return SteamAPI.initialized;
        }
        set { SteamAPI.initialized = value; }
    }

    void Awake()
    {
        if (instance)
        {
            Destroy(this);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        SteamAPI.RunCallbacks();
    }
}
