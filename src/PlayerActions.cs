/*
 * Defines the game's input actions with InControl and keeps one shared instance that is built
 * lazily. The constructor creates each named action and combines the directional actions into
 * two-axis actions for movement and for the camera. SetPlayerActions adds keyboard, mouse and
 * gamepad defaults and sets rebinding listen options. It then loads the PlayerPrefs "Bindings"
 * string over them if one exists. SetLeftHandedLayout swaps gamepad bindings between sides and
 * saves the result to "Bindings". It then discards the instance so the next access rebuilds it
 * from that save.
 */
using UnityEngine;
using InControl;

public class PlayerActions : PlayerActionSet
{
    public PlayerAction Use;
    public PlayerAction RepairConsole;
    public PlayerAction openInventory;
    public PlayerAction RotateTrap;
    public PlayerAction BuildTrap;
    public PlayerAction BuildMode;
    public PlayerAction NewWave;

    public PlayerAction Shoot;
    public PlayerAction Aim;
    public PlayerAction NextWeapon;
    public PlayerAction PrevWeapon;
    public PlayerAction Reload;
    public PlayerAction Jump;
    public PlayerAction Sprint;
    public PlayerAction Roll;
    public PlayerAction Left;
    public PlayerAction Right;
    public PlayerAction Up;
    public PlayerAction Down;
    /// <summary>
    /// The X axis comes from Left/Right and the Y axis from Down/Up.
    /// </summary>
    public PlayerTwoAxisAction Move;

    public PlayerAction RotateLeft;
    public PlayerAction RotateRight;
	public PlayerAction RotateUp;
	public PlayerAction RotateDown;
    /// <summary>
    /// Camera counterpart of Move, built from the four rotate actions.
    /// </summary>
    public PlayerTwoAxisAction RotateCamera;

    /// <summary>
    /// Backing store for the shared set. It is null until first built and becomes null again after
    /// SetLeftHandedLayout.
    /// </summary>
    private static PlayerActions playerActions;

    /// <summary>
    /// Only creates the actions and their display names; they have no bindings until
    /// SetPlayerActions adds them. The name strings identify each action within the set.
    /// </summary>
    public PlayerActions()
    {
        NextWeapon = CreatePlayerAction("NEXT WEAPON");
        PrevWeapon = CreatePlayerAction("PREV WEAPON");
        Use = CreatePlayerAction("USE");
        RepairConsole = CreatePlayerAction("REPAIR");
        openInventory = CreatePlayerAction("INVENTORY / BUILD MENU");
        RotateTrap = CreatePlayerAction("ROTATE TRAP");
        BuildTrap = CreatePlayerAction("BUILD TRAP");
        BuildMode = CreatePlayerAction("BUILD MODE");
        NewWave = CreatePlayerAction("NEW WAVE");
        Shoot = CreatePlayerAction("SHOOT / MELEE ATTACK");
        Aim = CreatePlayerAction("AIM");
        Reload = CreatePlayerAction("RELOAD");
        Jump = CreatePlayerAction("JUMP");
        Sprint = CreatePlayerAction("SPRINT");
        Roll = CreatePlayerAction("ROLL");
        Left = CreatePlayerAction("MOVE LEFT");
        Right = CreatePlayerAction("MOVE RIGHT");
        Down = CreatePlayerAction("MOVE BACKWARD");
        Up = CreatePlayerAction("MOVE FORWARD");
        // Arguments run negative X, positive X, negative Y, positive Y, which is why Down comes
        // before Up.
        Move = CreateTwoAxisPlayerAction(Left, Right, Down, Up);

        RotateLeft = CreatePlayerAction("ROTATE LEFT");
        RotateRight = CreatePlayerAction("ROTATE RIGHT");
        RotateDown = CreatePlayerAction("ROTATE DOWN");
        RotateUp = CreatePlayerAction("ROTATE UP");
        RotateCamera = CreateTwoAxisPlayerAction(RotateLeft, RotateRight, RotateDown, RotateUp);
    }

    /// <summary>
    /// Builds the set on first read. Later reads return the same object until SetLeftHandedLayout
    /// clears it.
    /// </summary>
    public static PlayerActions _playerActions
    {
        get
        {
            if (playerActions == null)
            {
                SetPlayerActions();
            }
            return playerActions;
        }
    }

    /// <summary>
    /// Always builds a new set and replaces the static one, even if one already exists. Callers
    /// still holding the previous reference keep using that older object.
    /// </summary>
    public static PlayerActions SetPlayerActions()
    {
        playerActions = new PlayerActions();

        // Some defaults share a source. Gamepad Action1 is bound to Use, BuildTrap and NewWave,
        // and Action2 to RepairConsole, RotateTrap and Roll. The left mouse button serves
        // BuildTrap and Shoot, and the right one RotateTrap and Aim. Every action sharing a source
        // responds to the same press.
        playerActions.Use.AddDefaultBinding(Key.E);
        playerActions.Use.AddDefaultBinding(InputControlType.Action1);
        playerActions.RepairConsole.AddDefaultBinding(InputControlType.Action2);
        playerActions.openInventory.AddDefaultBinding(Key.Tab);
        playerActions.openInventory.AddDefaultBinding(InputControlType.LeftBumper);
        playerActions.RotateTrap.AddDefaultBinding(Mouse.RightButton);
        playerActions.RotateTrap.AddDefaultBinding(InputControlType.Action2);
        playerActions.BuildTrap.AddDefaultBinding(Mouse.LeftButton);
        playerActions.BuildTrap.AddDefaultBinding(InputControlType.Action1);
        playerActions.BuildMode.AddDefaultBinding(Key.B);
        playerActions.BuildMode.AddDefaultBinding(InputControlType.Action4);
        playerActions.NewWave.AddDefaultBinding(Key.N);
        playerActions.NewWave.AddDefaultBinding(InputControlType.Action1);

        playerActions.Shoot.AddDefaultBinding(Mouse.LeftButton);
        playerActions.Shoot.AddDefaultBinding(InputControlType.RightTrigger);
        playerActions.Aim.AddDefaultBinding(Mouse.RightButton);
        playerActions.Aim.AddDefaultBinding(InputControlType.LeftTrigger);
        playerActions.NextWeapon.AddDefaultBinding(Mouse.PositiveScrollWheel);
        playerActions.NextWeapon.AddDefaultBinding(InputControlType.DPadRight);
        playerActions.PrevWeapon.AddDefaultBinding(Mouse.NegativeScrollWheel);
        playerActions.PrevWeapon.AddDefaultBinding(InputControlType.DPadLeft);
        playerActions.Reload.AddDefaultBinding(Key.R);
        playerActions.Reload.AddDefaultBinding(InputControlType.RightBumper);
        playerActions.Jump.AddDefaultBinding(Key.Space);
        playerActions.Jump.AddDefaultBinding(InputControlType.Action3);
        playerActions.Sprint.AddDefaultBinding(Key.LeftShift);
        playerActions.Sprint.AddDefaultBinding(InputControlType.LeftStickButton);
        playerActions.Roll.AddDefaultBinding(Key.Q);
        playerActions.Roll.AddDefaultBinding(InputControlType.Action2);

        playerActions.Up.AddDefaultBinding(Key.W);
        playerActions.Up.AddDefaultBinding(InputControlType.LeftStickUp);
        playerActions.Down.AddDefaultBinding(Key.S);
        playerActions.Down.AddDefaultBinding(InputControlType.LeftStickDown);
        playerActions.Left.AddDefaultBinding(Key.A);
        playerActions.Left.AddDefaultBinding(InputControlType.LeftStickLeft);
        playerActions.Right.AddDefaultBinding(Key.D);
        playerActions.Right.AddDefaultBinding(InputControlType.LeftStickRight);

        // Mouse movement is split into signed halves, so each rotate action reads one direction
        // and pairs with the matching right-stick direction.
        playerActions.RotateUp.AddDefaultBinding(Mouse.PositiveY);
        playerActions.RotateUp.AddDefaultBinding(InputControlType.RightStickUp);
        playerActions.RotateDown.AddDefaultBinding(Mouse.NegativeY);
        playerActions.RotateDown.AddDefaultBinding(InputControlType.RightStickDown);
        playerActions.RotateLeft.AddDefaultBinding(Mouse.NegativeX);
        playerActions.RotateLeft.AddDefaultBinding(InputControlType.RightStickLeft);
        playerActions.RotateRight.AddDefaultBinding(Mouse.PositiveX);
        playerActions.RotateRight.AddDefaultBinding(InputControlType.RightStickRight);

        // These options govern interactive rebinding. A listen keeps one binding and may reuse a
        // source already bound elsewhere in the set. Scroll wheel, mouse buttons and modifier keys
        // are accepted as ordinary keys.
        playerActions.ListenOptions.MaxAllowedBindings = 1;
        playerActions.ListenOptions.AllowDuplicateBindingsPerSet = true;
        playerActions.ListenOptions.IncludeMouseScrollWheel = true;
        playerActions.ListenOptions.IncludeMouseButtons = true;
        playerActions.ListenOptions.IncludeModifiersAsFirstClassKeys = true;

        // Saved bindings are applied after the defaults. A stored layout, including a left-handed
        // swap, therefore comes back on every rebuild.
        if (PlayerPrefs.HasKey("Bindings"))
        {
            playerActions.Load(PlayerPrefs.GetString("Bindings"));
        }

        return playerActions;
    } 

    /// <summary>
    /// Builds the set first if it is absent, so there is something to edit. With true, movement and
    /// camera trade sticks, Aim and Shoot trade triggers, and openInventory and Reload trade
    /// bumpers. Sprint also moves to the right stick click and Roll moves from Action2 to DPadDown.
    /// With false, the reverse swap runs only when LEFT-HANDED is stored as 1, so a false call on a
    /// right-handed layout leaves bindings untouched.
    /// </summary>
    public static void SetLeftHandedLayout(bool value)
    {
        if (playerActions==null)
        {
            SetPlayerActions();
        }
        if (value)
        {
            playerActions.Left.ReplaceBinding(new DeviceBindingSource(InputControlType.LeftStickLeft), new DeviceBindingSource(InputControlType.RightStickLeft));
            playerActions.Right.ReplaceBinding(new DeviceBindingSource(InputControlType.LeftStickRight), new DeviceBindingSource(InputControlType.RightStickRight));
            playerActions.Up.ReplaceBinding(new DeviceBindingSource(InputControlType.LeftStickUp), new DeviceBindingSource(InputControlType.RightStickUp));
            playerActions.Down.ReplaceBinding(new DeviceBindingSource(InputControlType.LeftStickDown), new DeviceBindingSource(InputControlType.RightStickDown));
            playerActions.Aim.ReplaceBinding(new DeviceBindingSource(InputControlType.LeftTrigger), new DeviceBindingSource(InputControlType.RightTrigger));
            playerActions.openInventory.ReplaceBinding(new DeviceBindingSource(InputControlType.LeftBumper), new DeviceBindingSource(InputControlType.RightBumper));
            playerActions.Shoot.ReplaceBinding(new DeviceBindingSource(InputControlType.RightTrigger), new DeviceBindingSource(InputControlType.LeftTrigger));
            playerActions.Reload.ReplaceBinding(new DeviceBindingSource(InputControlType.RightBumper), new DeviceBindingSource(InputControlType.LeftBumper));
            playerActions.Sprint.ReplaceBinding(new DeviceBindingSource(InputControlType.LeftStickButton), new DeviceBindingSource(InputControlType.RightStickButton));
            playerActions.Roll.ReplaceBinding(new DeviceBindingSource(InputControlType.Action2), new DeviceBindingSource(InputControlType.DPadDown));
            playerActions.RotateUp.ReplaceBinding(new DeviceBindingSource(InputControlType.RightStickUp), new DeviceBindingSource(InputControlType.LeftStickUp));
            playerActions.RotateDown.ReplaceBinding(new DeviceBindingSource(InputControlType.RightStickDown), new DeviceBindingSource(InputControlType.LeftStickDown));
            playerActions.RotateLeft.ReplaceBinding(new DeviceBindingSource(InputControlType.RightStickLeft), new DeviceBindingSource(InputControlType.LeftStickLeft));
            playerActions.RotateRight.ReplaceBinding(new DeviceBindingSource(InputControlType.RightStickRight), new DeviceBindingSource(InputControlType.LeftStickRight));
            // This flag is what lets a later false call know a reverse swap is due.
            PlayerPrefs.SetInt("LEFT-HANDED", 1);
        }
        else if (PlayerPrefs.GetInt("LEFT-HANDED") == 1 && !value)
        {
            playerActions.Left.ReplaceBinding(new DeviceBindingSource(InputControlType.RightStickLeft), new DeviceBindingSource(InputControlType.LeftStickLeft));
            playerActions.Right.ReplaceBinding(new DeviceBindingSource(InputControlType.RightStickRight), new DeviceBindingSource(InputControlType.LeftStickRight));
            playerActions.Up.ReplaceBinding(new DeviceBindingSource(InputControlType.RightStickUp), new DeviceBindingSource(InputControlType.LeftStickUp));
            playerActions.Down.ReplaceBinding(new DeviceBindingSource(InputControlType.RightStickDown), new DeviceBindingSource(InputControlType.LeftStickDown));
            playerActions.Aim.ReplaceBinding(new DeviceBindingSource(InputControlType.RightTrigger), new DeviceBindingSource(InputControlType.LeftTrigger));
            playerActions.openInventory.ReplaceBinding(new DeviceBindingSource(InputControlType.RightBumper), new DeviceBindingSource(InputControlType.LeftBumper));
            playerActions.Shoot.ReplaceBinding(new DeviceBindingSource(InputControlType.LeftTrigger), new DeviceBindingSource(InputControlType.RightTrigger));
            playerActions.Reload.ReplaceBinding(new DeviceBindingSource(InputControlType.LeftBumper), new DeviceBindingSource(InputControlType.RightBumper));
            playerActions.Sprint.ReplaceBinding(new DeviceBindingSource(InputControlType.RightStickButton), new DeviceBindingSource(InputControlType.LeftStickButton));
            playerActions.Roll.ReplaceBinding(new DeviceBindingSource(InputControlType.DPadDown), new DeviceBindingSource(InputControlType.Action2));
            playerActions.RotateUp.ReplaceBinding(new DeviceBindingSource(InputControlType.LeftStickUp), new DeviceBindingSource(InputControlType.RightStickUp));
            playerActions.RotateDown.ReplaceBinding(new DeviceBindingSource(InputControlType.LeftStickDown), new DeviceBindingSource(InputControlType.RightStickDown));
            playerActions.RotateLeft.ReplaceBinding(new DeviceBindingSource(InputControlType.LeftStickLeft), new DeviceBindingSource(InputControlType.RightStickLeft));
            playerActions.RotateRight.ReplaceBinding(new DeviceBindingSource(InputControlType.LeftStickRight), new DeviceBindingSource(InputControlType.RightStickRight));
            // Recording 0 stops a repeated false call from swapping the bindings back again.
            PlayerPrefs.SetInt("LEFT-HANDED", 0);
        }

        // Saved on both paths, including when no swap happened, so the current layout persists
        // across restarts.
        PlayerPrefs.SetString("Bindings", playerActions.Save());

        // After saving, the set is destroyed and cleared. The next _playerActions read or
        // SetPlayerActions call rebuilds it, adding the defaults and then the saved string. Any
        // caller holding the old reference must fetch it again.
        playerActions.Destroy();
        playerActions = null;
    }
}
