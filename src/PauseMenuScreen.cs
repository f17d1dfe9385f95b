/*
 * Pauses the map behind a popup menu whose entries resume, save the current manager under a
 * timestamp name, or quit to the main menu after a confirmation box.
 */
using System;
using ManagerGame.GameSavingLogic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

namespace ManagerGame
{
    /// <summary>
    /// The pause menu over the map: resume, save the running game, or quit to the main menu.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        public PauseMenuScreen()
            : base("Paused")
        {
            IsPopup = true;

            MenuEntry resumeGameMenuEntry = new MenuEntry("Resume Game");
            MenuEntry saveGameMenuEntry = new MenuEntry("Save Game");
            MenuEntry quitGameMenuEntry = new MenuEntry("Quit Game");

            // Resume goes through the event form of OnCancel, so it closes the menu just as Esc
            // does.
            resumeGameMenuEntry.Selected += OnCancel;
            saveGameMenuEntry.Selected += SaveGameMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(saveGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }

        void SaveGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Asks the pressing player for a storage device and blocks until the selector returns.
            IAsyncResult result = StorageDevice.BeginShowSelector(e.PlayerIndex, null, null);

            result.AsyncWaitHandle.WaitOne();
            if (result.IsCompleted)
            {
                StorageDevice device = StorageDevice.EndShowSelector(result);
                // Local time as year-month-day hour.minute.second, so saved names sort by time as
                // text.
                string gameName = DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss");

                GameSaver.SaveManagerData(device, Manager.Instance, gameName);

                ScreenManager.AddScreen(new MessageBoxScreen("Game saved as " + gameName, false), e.PlayerIndex);
            }
        }

        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("Are you sure you want to quit this game?");

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            // Only Accepted is handled, so cancelling just closes the box and leaves the pause
            // menu up.
            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }

        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Exits every screen, this menu and the map included, and rebuilds the menu stack;
            // false shows no loading text and null lets any player use the menu.
            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(),
                                                           new MainMenuScreen());
        }

        public override void Draw(GameTime gameTime)
        {
            // Darkens the map below.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            base.Draw(gameTime);
        }
    }
} // End of namespace
