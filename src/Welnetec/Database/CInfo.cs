/*
 * Reads the company's ABN with one query each time a CInfo is built, opening and closing its own
 * connection from the SingleTouchPayroll connection string.
 */
using System.Configuration;
using Npgsql;

namespace Welnetec.Database
{
    /// <summary>
    /// The company's details, from the row of the cinfo table.
    /// </summary>
    public class CInfo
    {
        public string ABN { get; set; }

        public CInfo()
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["SingleTouchPayroll"].ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand("SELECT abn FROM cinfo LIMIT 1", connection))
            {
                connection.Open();
                // No row (null) or a database NULL (DBNull) fails the "as string" cast, so ABN
                // becomes "" rather than null.
                ABN = command.ExecuteScalar() as string ?? "";
            }
        }
    }
}
