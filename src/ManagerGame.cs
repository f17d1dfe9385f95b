using Microsoft.Xna.Framework;

namespace ManagerGame
{
    /// <summary>
    /// The game: a 1280x720 window whose screens the ScreenManager runs, starting at the main menu.
    /// Public and not sealed, as Options derives from it.
    /// </summary>
    public class ManagerGame : Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        public ManagerGame()
        {
            Content.RootDirectory = "Content";

            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            screenManager.AddScreen(new BackgroundScreen(), null);
            screenManager.AddScreen(new MainMenuScreen(), null);
        }

        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);

            // The screens draw in the ScreenManager component.
            base.Draw(gameTime);
        }
    }
} // End of namespace
