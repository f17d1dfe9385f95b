using System;
using Microsoft.Xna.Framework;


namespace ManagerGame
{
    /// <summary>
    /// Custom EventArgs which includes the player index, to indicate
    /// which player triggered an input event.
    /// </summary>
    class PlayerIndexEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }


        /// <summary>
        /// Which player triggered the event?
        /// </summary>
        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
        /// <summary>
        /// Set only in the constructor, so a handler always sees the player who raised the event.
        /// </summary>
        PlayerIndex playerIndex;
    }
}
