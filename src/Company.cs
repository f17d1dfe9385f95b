using System;
using System.Collections.Generic;
using System.Linq;

namespace ManagerGame
{
    /// <summary>
    /// A company bought in a business. Its price, income and risk come from the business type; its
    /// workers and salary from the levels the player picks in UserInputScreen.
    /// </summary>
    public class Company
    {
        // The numbers of each business type, indexed by BusinessType: Pub, DrugJoint, PimpCave.
        private static readonly double[] prices = { 10000, 25000, 15000 };
        private static readonly double[] incomes = { 400, 800, 600 };
        private static readonly double[] risks = { -0.05, -0.3, -0.15 };

        public static readonly int[] WorkerAmounts = { 5, 10, 15, 20, 25 };
        public static readonly int[] SalaryAmounts = { 100, 150, 200, 250, 300 };

        // Numbers the companies of a game from 1.
        private static int idCounter;

        private int id;
        private int workerAmountIndex;
        private int salaryAmountIndex;

        public static double Price(BusinessType type)
        {
            return prices[(int)type];
        }

        public static Company Create(BusinessType type)
        {
            Company company = new Company();
            company.Id = ++idCounter;
            company.Income = incomes[(int)type];
            company.Risk = risks[(int)type];
            company.Happiness = Happiness.Content;
            company.WorkerAmountIndex = 0;
            company.SalaryAmountIndex = 0;
            return company;
        }

        /// <summary>
        /// Also moves the counter past a loaded company's number, so that the companies bought
        /// after a load are not numbered again.
        /// </summary>
        public int Id
        {
            get { return id; }
            set
            {
                id = value;
                idCounter = Math.Max(idCounter, value);
            }
        }

        public double Income { get; set; }

        public Happiness Happiness { get; set; }

        public int Workers { get; set; }

        public double Salary { get; set; }

        public double Risk { get; set; }

        public List<Operation> Operations { get; set; } = new List<Operation>();

        public int WorkerAmountIndex
        {
            get { return workerAmountIndex; }
            set
            {
                workerAmountIndex = value;
                Workers = WorkerAmounts[value];
            }
        }

        public int SalaryAmountIndex
        {
            get { return salaryAmountIndex; }
            set
            {
                salaryAmountIndex = value;
                Salary = SalaryAmounts[value];
            }
        }

        public bool HaveSauna()
        {
            return Operations.Any(operation => operation.OperationType == OperationType.Sauna);
        }

        public void ResetCounters()
        {
            idCounter = 0;
        }
    }
} // End of namespace
