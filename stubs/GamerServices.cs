// Stand-in for Microsoft.Xna.Framework.GamerServices, Xbox LIVE's sign-in and marketplace
// services, which MonoGame does not have. Only the members the game calls are here. It answers
// unpaid: the game is in trial mode, and no gamer is ever signed in.
using System;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The component the game adds to its Components and pumps outside play; there is no service
    /// behind it to update.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }

    /// <summary>
    /// Thrown when the signed-in gamer (here: nobody) may not do what was asked.
    /// </summary>
    public class GamerPrivilegeException : Exception
    {
        public GamerPrivilegeException(string message) : base(message)
        {
        }
    }

    public static class Guide
    {
        /// <summary>
        /// Always true for the game: nothing is bought. Only a test may set it.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        /// <summary>
        /// The marketplace needs a signed-in gamer, and none is, so this always refuses.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            throw new GamerPrivilegeException("No gamer is signed in to buy the game for " + player + ".");
        }

        /// <summary>
        /// There is no sign-in service, so nobody is signed in.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
        }
    }
}
