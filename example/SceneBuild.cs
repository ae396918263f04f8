using System.Collections.Generic;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static List<LoadTrapData> trapData = new List<LoadTrapData>();

        static void BuildMode()
        {
            waves.buildMenu = Obj("Build Menu", hud.transform, "Untagged", false);
            waves.buildMenu.AddComponent<Canvas>();
            waves.buildMenu.AddComponent<CanvasGroup>();
            var buildTraps = waves.buildMenu.AddComponent<BuildTraps>();
            buildTraps.waveController = waves;
            buildTraps.audioSource = Sound("Build Sound", waves.buildMenu.transform);
            buildTraps.buildingIcon = Obj("Building Icon", waves.buildMenu.transform).AddComponent<Image>();
            Label("Building Amount", buildTraps.buildingIcon.transform);
        }
    }
}
