// Plain stand-in for XNA's Xbox-only GamerServices (sign-in, the Guide overlay, the marketplace): nobody is signed
// in, the Guide never shows, and the game is unpaid, so IsTrialMode is true. The marketplace opens nothing and
// sells nothing; only a test's own call may set SimulateTrialMode to false.
using Microsoft.Xna.Framework.Avatar;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        public static bool IsVisible
        {
            get { return false; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return false; }
        }
    }

    public class SignedInGamer
    {
        private SignedInGamer()
        {
        }

        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public PlayerIndex PlayerIndex { get; private set; }

        public GamerPrivileges Privileges { get; private set; }

        public AvatarDescription Avatar { get; private set; }
    }

    public class SignedInGamerCollection
    {
        /// <summary>
        /// Nobody is signed in on any pad.
        /// </summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }
}
