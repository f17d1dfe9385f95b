using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ManagerGame
{
    /// <summary>
    /// A screen with a title and a list of entries: Up and Down move, Enter chooses, Esc cancels.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        List<MenuEntry> menuEntries = new List<MenuEntry>();
        int selectedEntry = 0;
        string menuTitle;

        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        public override void HandleInput(InputState input)
        {
            if (input.IsMenuUp(ControllingPlayer))
            {
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            // The player who chose is handed on, so the next screen takes only that player's input.
            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                menuEntries[selectedEntry].OnSelectEntry(playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
        }

        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// The form of OnCancel that an entry's Selected event can call.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            // The entries slide in from the right and out to the left as the screen transitions.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2) * 256;
            if (ScreenState == ScreenState.TransitionOff)
                transitionOffset = -transitionOffset;

            // A long menu scrolls, so that the selected entry stays on the screen; the entries above
            // the first line are not drawn.
            int lineSpacing = font.LineSpacing + 6;
            float y = 175 - Math.Max(0, selectedEntry - 14) * lineSpacing;

            spriteBatch.Begin();

            for (int i = 0; i < menuEntries.Count; i++)
            {
                string text = menuEntries[i].Text;
                Color color = i == selectedEntry ? Color.Yellow : Color.White;
                Vector2 position = new Vector2(viewport.Width / 2 - font.MeasureString(text).X / 2 + transitionOffset, y);

                if (y >= 175)
                    spriteBatch.DrawString(font, text, position, color * TransitionAlpha);
                y += lineSpacing;
            }

            Vector2 titlePosition = new Vector2(viewport.Width / 2, 80 - transitionOffset / 2);
            Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;

            spriteBatch.DrawString(font, menuTitle, titlePosition, new Color(192, 192, 192) * TransitionAlpha,
                                   0, titleOrigin, 1.5f, SpriteEffects.None, 0);

            spriteBatch.End();
        }
    }
}
