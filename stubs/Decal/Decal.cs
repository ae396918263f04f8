// Stand-in for the decal asset (ThreeEyedGames.Decal): fade and the object the decal is drawn on (data only).
using UnityEngine;

namespace ThreeEyedGames
{
    public class Decal : MonoBehaviour
    {
        public float Fade = 1f;
        public GameObject LimitTo;
    }
}
