using System;

namespace ManagerGame
{
    /// <summary>
    /// Sets the money and the number of turns the next game starts with; each entry steps through
    /// a few values. Esc goes back.
    /// </summary>
    class OptionsMenuScreen : MenuScreen
    {
        static readonly int[] moneyValues = { 50000, 100000, 200000, 20000 };
        static readonly int[] turnsValues = { 50, 75, 100, 25 };

        MenuEntry moneyMenuEntry;
        MenuEntry turnsMenuEntry;

        public OptionsMenuScreen()
            : base("Options")
        {
            moneyMenuEntry = new MenuEntry(string.Empty);
            turnsMenuEntry = new MenuEntry(string.Empty);

            SetMenuEntryText();

            moneyMenuEntry.Selected += MoneyMenuEntrySelected;
            turnsMenuEntry.Selected += TurnsMenuEntrySelected;

            MenuEntries.Add(moneyMenuEntry);
            MenuEntries.Add(turnsMenuEntry);
        }

        void SetMenuEntryText()
        {
            moneyMenuEntry.Text = "Money at start: " + Options.MoneyAtStart;
            turnsMenuEntry.Text = "Turns: " + Options.TurnsAtStart;
        }

        void MoneyMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            Options.MoneyAtStart = NextValue(moneyValues, Options.MoneyAtStart);
            SetMenuEntryText();
        }

        void TurnsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            Options.TurnsAtStart = NextValue(turnsValues, Options.TurnsAtStart);
            SetMenuEntryText();
        }

        /// <summary>
        /// The value after the current one, back to the first after the last.
        /// </summary>
        static int NextValue(int[] values, int current)
        {
            return values[(Array.IndexOf(values, current) + 1) % values.Length];
        }
    }
} // End of namespace
