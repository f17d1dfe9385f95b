/*
 * Shows a centred message as a popup and reports through two events whether the player accepted or
 * cancelled it, then closes itself either way.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ManagerGame
{
    /// <summary>
    /// A popup with a message over the screens below it: Enter accepts, Esc cancels, and either
    /// closes it.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        string message;

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        public MessageBoxScreen(string message)
            : this(message, true)
        { }

        /// <summary>
        /// includeUsageText adds the keys that accept and cancel below the message.
        /// </summary>
        public MessageBoxScreen(string message, bool includeUsageText)
        {
            // Each line starts with a newline so the keys appear below the message, and
            // MeasureString counts them when centring.
            const string usageText = "\nEnter, Space, A button = ok" +
                                     "\nEsc, B button = cancel";

            if (includeUsageText)
                this.message = message + usageText;
            else
                this.message = message;

            // A popup leaves the screens below drawn, so the darkened menu or map shows through.
            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // The handler runs before ExitScreen, so it can add screens while this box is
                // still on the stack; with 0.2 second transitions the box then fades out rather
                // than going at once.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            // Darkens the screens below, so the message stands out.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // Centres the block of text: in a 1280 by 720 view, text measuring 400 by 100 starts
            // at 440, 310.
            Vector2 textPosition = (new Vector2(viewport.Width, viewport.Height) - font.MeasureString(message)) / 2;

            spriteBatch.Begin();
            spriteBatch.DrawString(font, message, textPosition, Color.White * TransitionAlpha);
            spriteBatch.End();
        }
    }
}
