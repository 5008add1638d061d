/*
 * Fills the three public fields from one employee row joined with their pay on the given payment
 * date, but only when queryType is "stpReprint". With any other type, or no matching row, the
 * fields stay "" and 0.
 */
using System;
using System.Configuration;
using Npgsql;

namespace Welnetec.Database
{
    /// <summary>
    /// An employee and one of their pays. "stpReprint" reads the first name and that pay's gross
    /// and tax withheld, matched by payment date and payroll number id.
    /// </summary>
    public class StpEmployee
    {
        public string _firstname = "";
        public decimal _grossPay;
        public decimal _taxHold;

        public StpEmployee(DateTime paidDate, string payrollNumberId, string queryType)
        {
            if (queryType == "stpReprint")
            {
                // The CAST drops any time of day from paidDate, so only the calendar day is
                // compared with paid_date.
                using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["SingleTouchPayroll"].ConnectionString))
                using (NpgsqlCommand command = new NpgsqlCommand("SELECT e.firstname, p.gross_pay, p.tax_hold FROM employee e JOIN pay p ON p.payroll_number_id = e.payroll_number_id WHERE p.paid_date = CAST(@paidDate AS date) AND e.payroll_number_id = @payrollNumberId", connection))
                {
                    command.Parameters.AddWithValue("paidDate", paidDate);
                    command.Parameters.AddWithValue("payrollNumberId", payrollNumberId);
                    connection.Open();
                    using (NpgsqlDataReader reader = command.ExecuteReader())
                    {
                        // Only the first matching row is used. With no ORDER BY, which of several
                        // same-day pays comes first is not fixed. A NULL in any column makes the
                        // typed getters throw.
                        if (reader.Read())
                        {
                            _firstname = reader.GetString(0);
                            _grossPay = reader.GetDecimal(1);
                            _taxHold = reader.GetDecimal(2);
                        }
                    }
                }
            }
        }
    }
}
