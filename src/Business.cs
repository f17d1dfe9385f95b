using System.Collections.Generic;

namespace ManagerGame
{
    /// <summary>
    /// One business of the manager, with the companies bought in it and the totals of the last turn.
    /// </summary>
    public class Business
    {
        public BusinessType CompanyType { get; set; }

        public List<Company> Companies { get; set; } = new List<Company>();

        public double TotalIncome { get; set; }

        public double TotalRisk { get; set; }
    }
} // End of namespace
