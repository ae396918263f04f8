using System.Collections.Generic;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void Results()
        {
            waves.resultMenu = Obj("Result Menu", hud.transform, "Untagged", false);
            waves.resultMenu.AddComponent<CanvasGroup>();
        }
    }
}
