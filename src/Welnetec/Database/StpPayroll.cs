/*
 * A plain record for one report row; the report binds a list of these, and its columns take their
 * names from these properties.
 */
using System;

namespace Welnetec.Database
{
    /// <summary>
    /// One employee's pay summary, as the reprint report shows it.
    /// </summary>
    public class StpPayroll
    {
        public string empID { get; set; }
        public string givenName { get; set; }
        public DateTime paidDate { get; set; }
        /// <summary>
        /// Float amounts print in shortest form, so 1000.50 shows as "1000.5", while decimal ones
        /// keep their scale.
        /// </summary>
        public float grossPay { get; set; }
        public float taxHold { get; set; }
        public float empYTDGross { get; set; }
        public float empYTDTaxHold { get; set; }
        public decimal empAllowTax { get; set; }
        public decimal superComp { get; set; }
        public decimal superEmp { get; set; }
        public DateTime empTermDate { get; set; }
        public decimal totalGrossPay { get; set; }
        public decimal totalTaxHold { get; set; }
    }
}
