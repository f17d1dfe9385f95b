/*
 * Keeps one process-wide manager holding money, turn count and businesses. Instance creates it
 * lazily from Options.MoneyAtStart, InitializeManager discards it so the next access rebuilds it,
 * and SetManager swaps in another.
 */
using System.Collections.Generic;

namespace ManagerGame
{
    [System.Serializable]
    public class Manager
    {
        private static Manager instance;

        public static Manager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Manager();
                    instance.Money = Options.MoneyAtStart;
                    instance.TurnCounter = 0;
                }

                return instance;
            }
        }

        public static void InitializeManager()
        {
            instance = null;
        }

        /// <summary>
        /// Passing null has the same effect as InitializeManager.
        /// </summary>
        public static void SetManager(Manager manager)
        {
            instance = manager;
        }

        /// <summary>
        /// Nullable, so if it is null, adding business income in RulesEngine leaves it null.
        /// </summary>
        public double? Money { get; set; }

        public int TurnCounter { get; set; }

        public List<Business> BusinessList { get; set; }
    }
} // End of namespace
