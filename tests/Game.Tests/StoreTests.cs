/*
 * Store tests load the infinite zombie scene, wait 14 s and overwrite the player's cash. They then
 * teleport the player onto a named store trigger and press the buy key. They check cash, stock,
 * HUD texts and statistics for a weapon, ammo and traps. Other tests cover a rebound buy key, the
 * weapon wheel, pad selection on a seven-slot wheel and the shop exit.
 */
using System.Linq;
using Invector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class StoreTests : SceneTest
    {
        /// <summary>
        /// OpenStore sets this field, so every test must call OpenStore before Walk.
        /// </summary>
        static GameObject player;

        static void OpenStore(int cash)
        {
            SceneManager.LoadScene("Zombie Scene Infinite");
            player = GameObject.FindWithTag("Player");
            // The 7 s after which the horde-mode wave test already finds the store room open is
            // covered by this wait.
            Run(14);
            // The cash is written after the scene has run, so it replaces whatever the scene
            // started with.
            PlayerData.instance.cash = cash;
        }

        static void Walk(string name)
        {
            player.transform.position = GameObject.Find(name).transform.position;
            // About three frames let the store trigger notice the teleported player before the
            // next assertion.
            Run(0.1f);
        }


        [Fact]
        public void BuyingAWeaponTakesTheCashMarksItBoughtAndSwapsInItsAmmoOffer()
        {
            OpenStore(150);
            Walk("Store SMG");
            Assert.Equal("SMG", Text("Item"));
            Assert.Equal("200", Text("Price"));
            // The player has 150 cash and the SMG costs 200, so this press is refused: the weapon
            // stays unbought and the cash stays 150.
            Press(KeyCode.E);
            Assert.False(WeaponsManager.instance.GetWeapon(11).bought);
            Assert.Equal("150", Text("Cash"));

            PlayerData.instance.cash = 250;
            // 250 − 200 leaves 50. The SMG offer is removed, its ammo offer takes its place with
            // 90 in stock, and cashSpent records the 200.
            Press(KeyCode.E);
            Assert.True(WeaponsManager.instance.GetWeapon(11).bought);
            Assert.Equal(50, (int)PlayerData.instance.cash);
            Assert.Equal("50", Text("Cash"));
            Assert.Null(GameObject.Find("Store SMG"));
            Assert.Equal("SMG AMMO", Text("Item"));
            Assert.Equal("90", Text("Ammo Stock"));
            Assert.Equal(200, (int)GameStatistics.instance.cashSpent);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void BuyingAmmoRaisesTheStockUntilItsMaxAndIsRefusedWithoutCash()
        {
            OpenStore(20);
            Walk("Store Colt M1911 Ammo");
            Assert.Equal("COLT M1911 AMMO", Text("Item"));
            // A purchase costs 50, so with only 20 cash the stock stays at 42.
            Press(KeyCode.E);
            Assert.Equal(42, WeaponsManager.instance.GetAmmo(14));

            PlayerData.instance.cash = 200;
            Press(KeyCode.E);
            // 200 cash buys one pack of 14, so the stock goes from 42 to 56.
            Assert.Equal(56, WeaponsManager.instance.GetAmmo(14));
            Assert.Equal("56", Text("Ammo"));
            Press(KeyCode.E);
            // The first of these two presses takes the stock from 56 to the 70 maximum. The second
            // is refused. Two purchases at 50 each leave 100 of the 200 cash.
            Press(KeyCode.E);
            Assert.Equal(70, WeaponsManager.instance.GetAmmo(14));
            Assert.Equal("70", Text("Ammo Stock"));
            Assert.Equal(100, (int)PlayerData.instance.cash);
            // The ammo manager on the player holds the same 70 as the weapons manager.
            Assert.Equal(70, player.GetComponent<vAmmoManager>().ammos.Find(a => a.ammoID == 14).count);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void TheBuyPromptShowsTheKeyUseIsReboundToAndThatKeyBuys()
        {
            SceneManager.LoadScene("Main Menu");
            Run(0.1f);
            Press(KeyCode.DownArrow);
            Press(KeyCode.Return);
            Press(KeyCode.Tab);
            // A pointer-down on the USE binding field starts a rebind, and the F press that
            // follows becomes the new key.
            Object.FindObjectsOfType<KeyBindField>().First(f => f.actionNameTextField.text == "USE").OnPointerDown(new PointerEventData());
            Press(KeyCode.F);
            OpenStore(50);
            Walk("Store Colt M1911 Ammo");
            Assert.Equal("F", Text("Buy Key"));
            // The old E key is not used here. F alone buys one 50-cost pack, taking the stock from
            // 42 to 56.
            Press(KeyCode.F);
            Assert.Equal(56, WeaponsManager.instance.GetAmmo(14));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void BuyingATrapAddsToTheBuildingStockUntilItsMaxStock()
        {
            OpenStore(5000);
            Walk("Store Deadly Spinner");
            Assert.Equal("0", Text("Trap Stock"));
            Press(KeyCode.E);
            Assert.Equal(1, (int)BuildingManager.instance.GetTrapByName("Deadly Spinner").amount);
            Assert.Equal("1", Text("Trap Stock"));
            Press(KeyCode.E);
            // The first of these presses reaches a stock of 2 and the second is refused. Two
            // purchases take 5000 down to 3000, so a Deadly Spinner costs 1000.
            Press(KeyCode.E);
            Assert.Equal(2, (int)BuildingManager.instance.GetTrapByName("Deadly Spinner").amount);
            Assert.Equal(3000, (int)PlayerData.instance.cash);

            PlayerData.instance.cash = 40;
            Walk("Store Barricade");
            Press(KeyCode.E);
            // With 40 cash the barricade is refused, and GetTrapByName returns null because no
            // barricade was ever added.
            Assert.Null(BuildingManager.instance.GetTrapByName("Barricade"));
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void TheWeaponWheelEquipsABoughtWeaponAndTheAmmoBarFollows()
        {
            OpenStore(200);
            var shooter = player.GetComponent<vShooterManager>();
            Assert.Equal("Colt M1911", shooter.rWeapon.nameWeapon);
            Assert.Equal("42", Text("Ammo"));
            Walk("Store SMG");
            // 200 cash buys the SMG, which leaves the player with 0.
            Press(KeyCode.E);

            Engine.Press(KeyCode.Tab);
            Run(0.2f);
            var wheel = GameObject.Find("Weapon Wheel");
            Assert.NotNull(wheel);
            Assert.Equal("90", Text("SMG Ammo"));
            // The point (100, 0) is on the Colt's slot, so clicking it keeps the Colt. The point
            // (71, 71) is about the same distance out but at 45 degrees, and it selects the SMG,
            // whose weapon ID is 11.
            Engine.SetMousePosition(new Vector3(100, 0, 0));
            Press(KeyCode.Mouse0);
            Assert.Equal("Colt M1911", shooter.rWeapon.nameWeapon);
            Engine.SetMousePosition(new Vector3(71, 71, 0));
            Press(KeyCode.Mouse0);
            Assert.Equal("SMG", shooter.rWeapon.nameWeapon);
            Assert.Equal(11, WeaponsManager.instance.currentWeaponID);
            // Clicking an entry closes the wheel even while Tab is still held.
            Assert.False(wheel.activeSelf);
            Engine.Release(KeyCode.Tab);
            Run(0.2f);
            Assert.Equal("90", Text("Ammo"));
            Assert.Equal("30", Text("Clip"));

            // A single-frame tap of Tab, followed by 0.3 s, leaves the wheel closed and shooting
            // enabled.
            Press(KeyCode.Tab);
            Run(0.3f);
            Assert.False(wheel.activeSelf);
            Assert.True(player.GetComponent<vShooterMeleeInput>().canShoot);

            // An open that starts during the close fade keeps the wheel open.
            Engine.Press(KeyCode.Tab);
            Run(0.2f);
            // The fade to 0 is followed at once by a fade to 1, so both fades overlap within the
            // same frame.
            player.GetComponent<OpenCircularMenu>().FadeMenu(0f);
            player.GetComponent<OpenCircularMenu>().FadeMenu(1f);
            Run(0.3f);
            Assert.True(wheel.activeSelf);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void APadStickJustLeftOfUpPicksTheLastSlotOfASevenSlotWheel()
        {
            OpenStore(0);
            var menu = player.GetComponent<OpenCircularMenu>().circularMenu.GetComponent<CircularMenu>();
            // Removing index 7 leaves index 6 as the last button, which is the item the stick must
            // reach.
            menu.buttons.RemoveAt(7);
            // The sticks are pointed at the pad axis names so that the values passed to
            // Engine.SetAxis reach the menu.
            menu.horizontalStick = new GenericInput("RightAnalogHorizontal", "", "");
            menu.verticalStick = new GenericInput("RightAnalogVertical", "", "");
            Engine.Press(KeyCode.Tab);
            Run(0.2f);
            menu.SetKeyboard(false);
            // Joystick mode is switched on after the wheel is open, so the stick alone drives the
            // selection.
            menu.SetJoystick(true);
            Engine.SetAxis("RightAnalogHorizontal", -0.05f);
            // The stick points at (−0.05, 1), about 2.9 degrees to the left of straight up.
            Engine.SetAxis("RightAnalogVertical", 1);
            Run(0.1f);
            Assert.Equal(6, menu.curMenuItem);
            Assert.Empty(Engine.errors);
        }

        [Fact]
        public void LeavingTheShopReopensTheBuildMenuOnTheSecondPass()
        {
            OpenStore(0);
            var waves = Object.FindObjectOfType<WaveController>();
            Walk("Shop Exit");
            player.transform.position = Vector3.zero;
            // The player is moved off the exit to the origin between the two passes, so the second
            // Walk is a fresh entry onto the exit.
            Run(0.1f);
            Assert.False(waves.buildMenu.activeSelf);
            Walk("Shop Exit");
            // Only the second pass over the exit opens the build menu and allows a new wave.
            Assert.True(waves.buildMenu.activeSelf);
            Assert.True(waves.canStartNewWave);
            Assert.Empty(Engine.errors);
        }
    }
}
