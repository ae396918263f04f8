using System.Collections.Generic;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void MainMenu()
        {
            Obj("Main Camera", null, "MainCamera").AddComponent<Camera>();
            var menu = Obj("Game Modes");
            var loadLevel = menu.AddComponent<LoadLevel>();
            var modes = menu.AddComponent<GameModes>();
            modes.loadLevel = loadLevel;
            modes.nextGameMode = new GenericInput("RightArrow", "", "");
            modes.prevGameMode = new GenericInput("LeftArrow", "", "");
            modes.loadLevelButton = new GenericInput("Return", "", "");
            foreach (var level in new[] { "Zombie Scene", "Zombie Scene Infinite" })
            {
                var button = Obj(level, menu.transform);
                modes.gameModeButtons.Add(new GameModeButton
                {
                    nameLoadedLevel = level,
                    imageButton = button.AddComponent<Image>(),
                    blockImage = Obj("Lock", button.transform).AddComponent<Image>(),
                    modeBloked = level == "Zombie Scene Infinite",
                    selectedSprite = new Sprite { name = level + " selected" },
                    unSelectedSprite = new Sprite { name = level },
                });
            }
            modes.gameModeButtons[0].blockImage.gameObject.SetActive(false);
        }

        static void PauseMenuPad()
        {
        }
    }
}
