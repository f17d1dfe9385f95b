/*
 * Builds a menu for one business: entry 0 buys a company, and each company then has three entries
 * in a row that cycle its worker level, cycle its salary level and toggle a sauna operation. Each
 * handler changes the shared Business or Manager directly and then calls SetMenuEntryText, which
 * rebuilds every entry's text from those objects.
 */
using System;

namespace ManagerGame
{
    /// <summary>
    /// Manages one business: buys companies and sets, for each, its worker level, its salary level
    /// and special treatment. Esc goes back to the map.
    /// </summary>
    class UserInputScreen : MenuScreen
    {
        Business business;
        Manager manager;

        public UserInputScreen(Business business, Manager manager)
            : base(business.CompanyType.ToString())
        {
            this.business = business;
            this.manager = manager;

            // The buy entry must come first, because SetMenuEntryText always writes index 0 as the
            // buy line and counts company entries from index 1.
            MenuEntry buyMenuEntry = new MenuEntry(string.Empty);
            buyMenuEntry.Selected += BuyMenuEntrySelected;
            MenuEntries.Add(buyMenuEntry);

            foreach (Company company in business.Companies)
            {
                AddCompanyMenuEntries(company);
            }

            // This call must come after every entry exists, because it indexes three entries for
            // each company.
            SetMenuEntryText();
        }

        /// <summary>
        /// Three entries for each company, after the buy entry: workers, salary and special treatment.
        /// </summary>
        void AddCompanyMenuEntries(Company company)
        {
            MenuEntry workersMenuEntry = new MenuEntry(string.Empty);
            MenuEntry salaryMenuEntry = new MenuEntry(string.Empty);
            MenuEntry treatmentMenuEntry = new MenuEntry(string.Empty);

            workersMenuEntry.Selected += (sender, e) =>
            {
                // Moves to the next level and goes from the last index back to 0, so selecting the
                // entry again and again cycles through every worker amount.
                company.WorkerAmountIndex = (company.WorkerAmountIndex + 1) % Company.WorkerAmounts.Length;
                SetMenuEntryText();
            };
            salaryMenuEntry.Selected += (sender, e) =>
            {
                company.SalaryAmountIndex = (company.SalaryAmountIndex + 1) % Company.SalaryAmounts.Length;
                SetMenuEntryText();
            };
            treatmentMenuEntry.Selected += (sender, e) =>
            {
                // Toggles on what HaveSauna reports: turning it off removes every sauna operation,
                // and turning it on adds one.
                if (company.HaveSauna())
                    company.Operations.RemoveAll(operation => operation.OperationType == OperationType.Sauna);
                else
                    company.Operations.Add(new Operation { OperationType = OperationType.Sauna });
                SetMenuEntryText();
            };

            MenuEntries.Add(workersMenuEntry);
            MenuEntries.Add(salaryMenuEntry);
            MenuEntries.Add(treatmentMenuEntry);
        }

        void SetMenuEntryText()
        {
            MenuEntries[0].Text = "Buy a company for " + Company.Price(business.CompanyType) +
                                  " (you have " + Math.Round((double)manager.Money, 2) + ")";

            for (int i = 0; i < business.Companies.Count; i++)
            {
                Company company = business.Companies[i];
                string name = "Company " + company.Id + (company.HaveSauna() ? "*" : string.Empty);

                // Company i owns entries 1 + 3i to 3 + 3i; for example, the second company (i = 1)
                // uses entries 4, 5 and 6.
                MenuEntries[1 + i * 3].Text = name + "   Workers: " + company.Workers;
                MenuEntries[2 + i * 3].Text = name + "   Salary: " + company.Salary;
                MenuEntries[3 + i * 3].Text = name + "   Special treatment: " + (company.HaveSauna() ? "on" : "off");
            }
        }

        void BuyMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            double price = Company.Price(business.CompanyType);

            // Money exactly equal to the price is enough. When money is short, the message box
            // shows and neither money nor companies change.
            if (manager.Money < price)
            {
                string message = "You do not have enough money! A company here costs " + price + ".";
                ScreenManager.AddScreen(new MessageBoxScreen(message, false), e.PlayerIndex);
                return;
            }

            manager.Money -= price;

            Company company = Company.Create(business.CompanyType);
            business.Companies.Add(company);
            // The entries are added before the text refresh, because SetMenuEntryText expects
            // three entries for the company just bought.
            AddCompanyMenuEntries(company);
            SetMenuEntryText();
        }
    }
} // End of namespace
