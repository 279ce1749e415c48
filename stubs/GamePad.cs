// Stand-in for the Xbox 360 controller, a device this machine may not have. The game's calls to
// GamePad reach this class before MonoGame's. A connected pad is handed on to MonoGame; otherwise
// player one's pad is read from the keyboard and reads as connected: the arrow keys are the D-pad,
// the keys A, B, X and Y the buttons of those names, and Enter is Start.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Flytrap
{
    static class GamePad
    {
        /// <summary>
        /// When a test sets this, player one's pad returns it instead of the keyboard.
        /// </summary>
        internal static GamePadState? TestState;

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            GamePadState state = Microsoft.Xna.Framework.Input.GamePad.GetState(playerIndex);
            if (state.IsConnected || playerIndex != PlayerIndex.One)
                return state;
            if (TestState.HasValue)
                return TestState.Value;

            KeyboardState keys = Keyboard.GetState();
            List<Buttons> pressed = new List<Buttons>();
            Keys[] padKeys = { Keys.Left, Keys.Right, Keys.Up, Keys.Down, Keys.A, Keys.B, Keys.X, Keys.Y, Keys.Enter };
            Buttons[] padButtons = { Buttons.DPadLeft, Buttons.DPadRight, Buttons.DPadUp, Buttons.DPadDown, Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Start };
            for (int i = 0; i < padKeys.Length; i++)
            {
                if (keys.IsKeyDown(padKeys[i]))
                    pressed.Add(padButtons[i]);
            }
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, pressed.ToArray());
        }

        public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            Microsoft.Xna.Framework.Input.GamePad.SetVibration(playerIndex, leftMotor, rightMotor);
        }
    }
}
