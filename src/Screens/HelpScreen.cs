namespace ManagerGame.Screens
{
    /// <summary>
    /// A popup over the map that lists the keys and what the doors do. Esc or Enter closes it.
    /// </summary>
    class HelpScreen : MessageBoxScreen
    {
        const string helpText =
            "Arrow keys: walk\n" +
            "T: end the turn\n" +
            "Esc: pause menu, to resume, save or quit the game\n" +
            "H or ?: this help\n" +
            "\n" +
            "Walk into the door of the bar, the drug joint or the pimp cave to manage its\n" +
            "companies: buy one, step its workers and salary, and turn special treatment\n" +
            "(a sauna) on or off. A salary level below the worker level makes the workers\n" +
            "unhappy; special treatment makes them happy.\n" +
            "\n" +
            "Walk into the office door to end the turn and collect the income.\n" +
            "Have more than ten times your starting money by the last turn!\n" +
            "\n" +
            "Enter or Esc closes this help.";

        public HelpScreen()
            : base(helpText, false)
        {
        }
    }
} // End of namespace
