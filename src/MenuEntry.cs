using System;
using Microsoft.Xna.Framework;

namespace ManagerGame
{
    /// <summary>
    /// One line of a MenuScreen; choosing it raises Selected.
    /// </summary>
    class MenuEntry
    {
        public MenuEntry(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Settable, so an entry can show the value it changes.
        /// </summary>
        public string Text { get; set; }

        public event EventHandler<PlayerIndexEventArgs> Selected;

        public void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }
    }
}
