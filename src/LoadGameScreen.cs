namespace ManagerGame
{
    /// <summary>
    /// Lists the saved games; choosing one loads it into a new game on the map.
    /// </summary>
    class LoadGameScreen : MenuScreen
    {
        public LoadGameScreen(string[] savedGames)
            : base("Load Game")
        {
            foreach (string gameName in savedGames)
            {
                MenuEntry savedGameMenuEntry = new MenuEntry(gameName);
                savedGameMenuEntry.Selected += (sender, e) =>
                    LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new GameplayScreen(true, gameName));
                MenuEntries.Add(savedGameMenuEntry);
            }
        }
    }
} // End of namespace
