/*
 * Gives Game1 an empty XNA content-unload hook, so the game releases nothing itself when unloading
 * content.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Flytrap
{
    public partial class Game1 : Game
    {
        /// <summary>
        /// The base implementation is not called, so unloading runs no code from this override.
        /// </summary>
        protected override void UnloadContent()
        {

        }
    }
}
