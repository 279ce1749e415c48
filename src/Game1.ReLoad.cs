/*
 * Adds a public ReLoad method to the partial Game1 class; its body is empty, so calling it changes
 * no game state.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Flytrap
{
    /// <summary>
    /// The game class
    /// </summary>
    public partial class Game1 : Game
    {
        /// <summary>
        /// It reads and writes no fields, so the order of calls around it does not matter.
        /// </summary>
        public void ReLoad()
        {
        }

    }
}
