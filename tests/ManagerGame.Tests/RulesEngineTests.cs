/*
 * Checks RulesEngine on managers and businesses built in code. The tests cover four things: a turn
 * adds each business's income to the money and counts the turn; a sauna or a salary level below
 * the worker level sets a company's happiness; resetting the counters numbers a new game's
 * companies from 1; and a total risk below the police chance reports the manager as caught.
 */
using System.Collections.Generic;
using System.Linq;
using ManagerGame;
using Xunit;

// The tests share Manager.Instance, Options and RulesEngine._totalRisk, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ManagerGameTests
{
    public class RulesEngineTests
    {
        static Manager ManagerWith(params Business[] businesses)
        {
            // Every test manager starts with 50000, so the money after a turn can be checked
            // against that fixed base.
            return new Manager { Money = 50000, BusinessList = businesses.ToList() };
        }

        static Business BusinessWith(BusinessType type, int companies)
        {
            Business business = new Business { CompanyType = type };
            // Ids come from Company.Create, so they follow the shared counters that
            // ResetCompanyIdCounters resets.
            for (int i = 0; i < companies; i++)
                business.Companies.Add(Company.Create(type));
            return business;
        }

        [Fact]
        public void MakeTurnAddsTheIncomeOfEveryBusinessAndCountsTheTurn()
        {
            Business pub = BusinessWith(BusinessType.Pub, 2);
            Business pimpCave = BusinessWith(BusinessType.PimpCave, 1);
            // The drug joint has no companies, and the money check below leaves it out, so the
            // test expects an empty business to add no income.
            Manager manager = ManagerWith(pub, pimpCave, new Business { CompanyType = BusinessType.DrugJoint });

            bool caught = new RulesEngine().MakeTurn(manager);

            Assert.False(caught);
            Assert.Equal(1, manager.TurnCounter);
            // Keeps the sum check below from passing just because every income is zero.
            Assert.NotEqual(0, pub.TotalIncome);
            Assert.Equal(50000 + pub.TotalIncome + pimpCave.TotalIncome, (double)manager.Money, 6);
        }

        [Fact]
        public void ASaunaMakesACompanyHappyAndASalaryLevelBelowTheWorkerLevelNotThatHappy()
        {
            Business pub = BusinessWith(BusinessType.Pub, 2);
            Company withSauna = pub.Companies[0];
            Company underpaid = pub.Companies[1];
            // The sauna outranks the salary check.
            withSauna.WorkerAmountIndex = 2;
            withSauna.Operations.Add(new Operation { OperationType = OperationType.Sauna });
            underpaid.WorkerAmountIndex = 2;
            // Salary level 1 under worker level 2 is the underpaid case. withSauna has the same
            // worker level but still ends Happy because of its sauna.
            underpaid.SalaryAmountIndex = 1;

            new RulesEngine().MakeTurn(ManagerWith(pub));

            Assert.Equal(Happiness.Happy, withSauna.Happiness);
            Assert.Equal(Happiness.NotThatHappy, underpaid.Happiness);
        }

        [Fact]
        public void ResettingTheCompanyCountersNumbersTheCompaniesOfANewGameFromOne()
        {
            Manager oldGame = ManagerWith(BusinessWith(BusinessType.Pub, 2));

            RulesEngine.ResetCompanyIdCounters(oldGame);

            Assert.Equal(1, Company.Create(BusinessType.PimpCave).Id);
        }

        [Fact]
        public void ATotalRiskBelowThePoliceChanceGetsTheManagerCaught()
        {
            // Three underpaid drug joints come to -1.5, below the lowest police chance of -1.4.
            Business drugJoint = BusinessWith(BusinessType.DrugJoint, 3);
            foreach (Company company in drugJoint.Companies)
                company.WorkerAmountIndex = 1;
            // One pub comes to -0.05, above the highest police chance of -0.4.
            Business pub = BusinessWith(BusinessType.Pub, 1);

            Assert.True(new RulesEngine().MakeTurn(ManagerWith(drugJoint)));
            // Read right after the drug joint's turn and before the pub's turn, because the field
            // is static and every RulesEngine shares it.
            Assert.Equal(-1.5, RulesEngine._totalRisk, 6);
            Assert.False(new RulesEngine().MakeTurn(ManagerWith(pub)));
        }
    }
}
