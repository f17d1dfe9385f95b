/*
 * Plays one turn for a manager. Each business is recomputed company by company: happiness first,
 * then a randomized income minus salaries, then risk. Incomes are added to the manager's money,
 * the summed risk is tested against a random negative threshold to decide whether the player is
 * caught, and the turn counter advances. With no business list, nothing changes and the turn
 * reports not caught.
 */
using System;

namespace ManagerGame
{
    internal class RulesEngine
    {
        /// <summary>
        /// Static, so every instance shares it; it is reset before each sum and holds the last
        /// computed total.
        /// </summary>
        public static double _totalRisk = 0.0;
        /// <summary>
        /// Reset at the start of each turn and set to true only by the police check.
        /// </summary>
        private bool caught;

        public bool MakeTurn(Manager manager)
        {
            _totalRisk = 0.0;
            caught = false;

            if (manager.BusinessList != null)
            {
                foreach (Business business in manager.BusinessList)
                {
                    CalculateValues(business);
                }

                // Both steps read TotalIncome and TotalRisk, so they must run after every business
                // has been recalculated.
                CalculateTotalIncome(manager);
                CalculatePoliceIntervention(manager);

                manager.TurnCounter += 1;
            }

            return caught;
        }

        public static void ResetCompanyIdCounters(Manager manager)
        {
            if (manager.BusinessList != null)
            {
                foreach (Business business in manager.BusinessList)
                {
                    if (business.Companies != null)
                    {
                        foreach (Company comp in business.Companies)
                        {
                            comp.ResetCounters();
                        }
                    }
                }
            }
        }

        public void CalculateTotalIncome(Manager manager)
        {
            foreach (Business business in manager.BusinessList)
            {
                manager.Money = manager.Money + business.TotalIncome;
            }
        }

        public Business CalculateValues(Business business)
        {
            business.TotalRisk = 0.0;
            business.TotalIncome = 0.0;
            // Companies is iterated without a null check, unlike in ResetCompanyIdCounters.
            foreach (var company in business.Companies)
            {
                var rand = new Random();

                CalculateHappiness(company);

                // The random factor lies in [0.5, 1.5). Example: Income 100 and a draw of 0.5 give
                // a factor of 1.0; if the happiness value plus Workers is 5, income is 500.00, and
                // a salary of 20 for 5 workers leaves 400 added to the total.
                var income = Math.Round(company.Income * (rand.NextDouble() + 0.5) * ((int) company.Happiness + company.Workers), 2);

                business.TotalIncome += income - (company.Salary * company.Workers);

                // A happy company adds 0.2 risk and costs 200, and an unhappy one subtracts 0.2;
                // every company's own Risk is added afterwards.
                if (company.Happiness == Happiness.Happy)
                {
                    business.TotalRisk += 0.2; 
                    business.TotalIncome -= 200;
                }

                if (company.Happiness == Happiness.NotThatHappy)
                    business.TotalRisk -= 0.2;

                business.TotalRisk += company.Risk;
            }

            return business;
        }

        public void CalculatePoliceIntervention(Manager manager)
        {
            var rand = new Random();
            _totalRisk = 0.0;

            foreach (Business business in manager.BusinessList)
            {
                _totalRisk += business.TotalRisk;
            }

            //Get a round number from -0.4 to -1.4
            var policeChance = (rand.NextDouble() + 0.4) * -1.0;

            // The threshold lies in (-1.4, -0.4], so a total risk of -0.4 or more is never caught.
            // Example: a draw of 0.3 gives -0.7, and a total of -1.0 is caught.
            if (_totalRisk < policeChance)
            {
                caught = true;
            }
        }

        private void CalculateHappiness(Company company)
        {
            var rand = new Random();

            // A sauna overrides everything, and Operations is null-checked before HaveSauna is
            // called.
            if (company.Operations != null && company.HaveSauna())
            {
                company.Happiness = Happiness.Happy;
            }
            else if (company.SalaryAmountIndex < company.WorkerAmountIndex)
            {
                company.Happiness = Happiness.NotThatHappy;
            }
            else
            {
                // A company that is already Happy stays Happy; any other becomes Content with a
                // 60% chance and otherwise keeps its old value.
                if (company.Happiness != Happiness.Happy && rand.NextDouble() > 0.4)
                    company.Happiness = Happiness.Content;
            }
        }
    }
} // End of namespace
