using System;
using Microsoft.Xna.Framework;

namespace ManagerGame
{
    /// <summary>
    /// The backdrop behind the menus. It stays in place while menus go on and off above it.
    /// </summary>
    class BackgroundScreen : GameScreen
    {
        public BackgroundScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Never covered, so the menus above it never hide it.
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(Color.Lerp(Color.Black, Color.DarkSlateBlue, TransitionAlpha));
        }
    }
}
