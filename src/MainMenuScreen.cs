/*
 * Builds the main menu from four entries and reacts to each one. Play Game clears company counters
 * on the current manager, drops the manager singleton so a fresh one is created, and loads the
 * gameplay screen. Options pushes the options screen. Load Game blocks until a storage device is
 * chosen, then shows either the list of saved games or a message that there are none. Exit and the
 * cancel input both open a confirmation box whose acceptance quits the game.
 */
using System;
using ManagerGame.GameSavingLogic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

namespace ManagerGame
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    internal class MainMenuScreen : MenuScreen
    {
        public MainMenuScreen()
            : base("Main Menu")
        {
            // These defaults are set each time the menu is built; Manager.Instance reads
            // MoneyAtStart only when it creates a new manager, so any value set after this and
            // before Play Game is the one a new game starts with.
            Options.TurnsAtStart = 50;
            Options.MoneyAtStart = 50000;

            // Create our menu entries.
            MenuEntry playGameMenuEntry = new MenuEntry("Play Game");
            MenuEntry optionsMenuEntry = new MenuEntry("Options");
            MenuEntry loadGameMenuEntry = new MenuEntry("Load Game");
            MenuEntry exitMenuEntry = new MenuEntry("Exit");

            // Hook up menu event handlers.
            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            loadGameMenuEntry.Selected += LoadGameMenuEntrySelected;
            // Exit reuses the cancel handler, so choosing Exit and pressing back lead to the same
            // confirmation.
            exitMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(loadGameMenuEntry);
            MenuEntries.Add(exitMenuEntry);
        }

        private void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Counters are reset before the singleton is cleared, because afterwards the old
            // manager's businesses can no longer be reached through Manager.Instance; with no
            // businesses this does nothing.
            RulesEngine.ResetCompanyIdCounters(Manager.Instance);
            // The next Manager.Instance access builds a new manager with MoneyAtStart and turn 0.
            Manager.InitializeManager();

            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new GameplayScreen());
        }

        private void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(), e.PlayerIndex);

        }

        private void LoadGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            string[] savedGames;

            // The selector always opens for PlayerIndex.One, whichever player chose the entry, and
            // no callback or state is passed.
            IAsyncResult result = StorageDevice.BeginShowSelector(PlayerIndex.One, null, null);

            // The saved-game list is built once the selector has completed.
            result.AsyncWaitHandle.WaitOne();
            // WaitOne has already blocked this thread until the selector finished, so this check
            // normally passes.
            if (result.IsCompleted)
            {
                StorageDevice device = StorageDevice.EndShowSelector(result);
                savedGames = GameSaver.GetAListOfSavedGameFiles(device);

                // An empty list shows a message box instead of an empty load screen.
                if (savedGames.Length > 0)
                {
                    ScreenManager.AddScreen(new LoadGameScreen(savedGames), e.PlayerIndex);

                }
                else
                {
                    var messageText = "No saved games!";
                    var messageBoxScreen = new MessageBoxScreen(messageText, false);
                    ScreenManager.AddScreen(messageBoxScreen, e.PlayerIndex);
                }
            }
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen("Are you sure you want to exit the Manager Game?");

            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
        }

        private void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // The game closes only when the confirmation is accepted; declining just removes the
            // box.
            ScreenManager.Game.Exit();
        }
    }
} // End of namespace
