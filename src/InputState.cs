/*
 * Tracks keyboard and gamepad states across frames and turns them into menu actions. Update must
 * run once a frame before any query: it moves each current state into the last-state arrays and
 * then reads fresh ones. Every query compares the two, so a press counts only in the frame it
 * starts. The menu queries chain the key and button checks, and each reports which player made the
 * press.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace ManagerGame
{
    /// <summary>
    /// The keyboard and gamepad states of this frame and the last one, for all four players, and
    /// the menu actions read from them. The keyboard counts for every player.
    /// </summary>
    class InputState
    {
        public const int MaxInputs = 4;

        public readonly KeyboardState[] CurrentKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] CurrentGamePadStates = new GamePadState[MaxInputs];

        readonly KeyboardState[] lastKeyboardStates = new KeyboardState[MaxInputs];
        readonly GamePadState[] lastGamePadStates = new GamePadState[MaxInputs];

        /// <summary>
        /// Whether each gamepad was ever connected, so that unplugging it pauses the game.
        /// </summary>
        public readonly bool[] GamePadWasConnected = new bool[MaxInputs];

        public void Update()
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                // Copied before the new read; with the two steps swapped, last and current would
                // be equal and no press would ever be new. On the first call the last states are
                // defaults with every key up, so a key held at start counts as new once.
                lastKeyboardStates[i] = CurrentKeyboardStates[i];
                lastGamePadStates[i] = CurrentGamePadStates[i];

                // The same keyboard state goes into all four slots, which is why the keyboard acts
                // for every player.
                CurrentKeyboardStates[i] = Keyboard.GetState();
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                // Set only, never cleared here, so the flag stays true after the pad is unplugged.
                if (CurrentGamePadStates[i].IsConnected)
                    GamePadWasConnected[i] = true;
            }
        }

        /// <summary>
        /// Whether the key went down this frame, for the controlling player or, when that is null,
        /// for any player; playerIndex tells which.
        /// </summary>
        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                // Checks players in order and returns the first match; with no controlling player
                // a keyboard press is always reported as PlayerIndex.One, since every slot holds
                // the same keyboard.
                playerIndex = (PlayerIndex)i;
                if ((controllingPlayer == null || controllingPlayer == playerIndex) &&
                    CurrentKeyboardStates[i].IsKeyDown(key) && lastKeyboardStates[i].IsKeyUp(key))
                    return true;
            }

            // The out value must be set on every path; One here carries no meaning, and the false
            // result is what counts.
            playerIndex = PlayerIndex.One;
            return false;
        }

        /// <summary>
        /// Like IsNewKeyPress, for a gamepad button.
        /// </summary>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                playerIndex = (PlayerIndex)i;
                if ((controllingPlayer == null || controllingPlayer == playerIndex) &&
                    CurrentGamePadStates[i].IsButtonDown(button) && lastGamePadStates[i].IsButtonUp(button))
                    return true;
            }

            playerIndex = PlayerIndex.One;
            return false;
        }

        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Short-circuits, so playerIndex comes from the first check that succeeds, or is One
            // when none does.
            return IsNewKeyPress(Keys.Space, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }

        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }

        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Up, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex);
        }

        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Down, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex);
        }

        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }
    }
}
