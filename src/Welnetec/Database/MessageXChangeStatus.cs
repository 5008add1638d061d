/*
 * Reads and writes rows of the messagexchangestatus table through Npgsql, using the
 * SingleTouchPayroll connection string. Each constructor except the empty one builds a WHERE and
 * ORDER clause for Load. Load selects the Columns list, copies the first row into this instance's
 * properties and keeps one child instance per row for foreach. Save writes the properties back in
 * Columns order. After AddNew it inserts; otherwise it updates the rows whose conversation_id is
 * the one last loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Npgsql;

namespace Welnetec.Database
{
    /// <summary>
    /// The submissions table, messagexchangestatus. An instance holds the rows its constructor
    /// loaded, newest Send_date first; its own properties are those of the first row, and foreach
    /// gives one MessageXChangeStatus a row.
    /// </summary>
    public class MessageXChangeStatus : IEnumerable
    {
        /// <summary>
        /// The order matters: Fill reads by these positions and Save pairs them with its values
        /// array, so a new column needs a matching entry in both places.
        /// </summary>
        private static readonly string[] Columns = { "conversation_id", "send_date", "status_code", "status_desc", "last_update", "action", "int_tran_id", "send_flag", "filename", "business_role", "message_id", "currentuser", "declarationname" };
        private const string Newest = " ORDER BY send_date DESC";
        private List<MessageXChangeStatus> rows = new List<MessageXChangeStatus>();
        /// <summary>
        /// This is the key for Save's UPDATE, taken from the last Fill, so changing Conversation_ID
        /// and saving rewrites the row's id. It is null when nothing was loaded, and then the
        /// UPDATE matches no row.
        /// </summary>
        private string loadedConversationId;
        /// <summary>
        /// Only AddNew sets this, and nothing here clears it, so every Save on this instance
        /// inserts.
        /// </summary>
        private bool isNew;

        public string Conversation_ID { get; set; }
        public DateTime Send_date { get; set; }
        public string Status_code { get; set; }
        public string Status_desc { get; set; }
        public DateTime Last_update { get; set; }
        public string Action { get; set; }
        public string Int_tran_id { get; set; }
        public string Send_Flag { get; set; }
        public string FileName { get; set; }
        public string Business_role { get; set; }
        public string Message_ID { get; set; }
        public string CurrentUser { get; set; }
        public string DeclarationName { get; set; }

        public bool HasRows
        {
            // Counts loaded rows, not properties. A query that matched nothing, or an unknown
            // query number, leaves this false and every property at its default.
            get { return rows.Count > 0; }
        }

        public MessageXChangeStatus()
        {
        }

        public MessageXChangeStatus(string conversationId)
        {
            // Several rows can share one conversation_id; the newest by send_date fills the
            // properties.
            Load("WHERE conversation_id = @id" + Newest, new NpgsqlParameter("id", conversationId));
        }

        /// <summary>
        /// 0: the rows still pending; 1: all rows; 2: the ten newest.
        /// </summary>
        public MessageXChangeStatus(int query)
        {
            if (query == 0)
            {
                Load("WHERE status_code = 'Pending'" + Newest);
            }
            else if (query == 1)
            {
                Load(Newest);
            }
            else if (query == 2)
            {
                // LIMIT follows ORDER BY, so these are the ten latest send dates. Query numbers
                // other than 0, 1 and 2 run no query.
                Load(Newest + " LIMIT 10");
            }
        }

        /// <summary>
        /// Rows sent from "from" up to "to", with that status and action. DateTime.MinValue for
        /// "from", or an empty status or action, leaves that criterion out.
        /// </summary>
        public MessageXChangeStatus(DateTime from, DateTime to, string status, string action)
        {
            // When @noDate is true, the date test is skipped. BETWEEN includes both bounds, so a
            // "to" at midnight leaves out later sends that day.
            Load("WHERE (@noDate OR send_date BETWEEN @from AND @to) AND (@status = '' OR status_code = @status) AND (@action = '' OR action = @action)" + Newest,
                new NpgsqlParameter("noDate", from == DateTime.MinValue), new NpgsqlParameter("from", from), new NpgsqlParameter("to", to),
                new NpgsqlParameter("status", status), new NpgsqlParameter("action", action));
        }

        public void AddNew()
        {
            isNew = true;
        }

        /// <summary>
        /// Inserts the row after AddNew, else writes the properties over the row(s) loaded.
        /// </summary>
        public void Save()
        {
            // Both statements list the same names. With Columns {a, b}, the insert reads "(a, b)
            // VALUES (@a, @b)" and the update reads "SET a = @a, b = @b".
            string sql = isNew
                ? "INSERT INTO messagexchangestatus (" + string.Join(", ", Columns) + ") VALUES (@" + string.Join(", @", Columns) + ")"
                : "UPDATE messagexchangestatus SET " + string.Join(", ", Columns.Select(column => column + " = @" + column)) + " WHERE conversation_id = @loadedConversationId";
            object[] values = { Conversation_ID, Send_date, Status_code, Status_desc, Last_update, Action, Int_tran_id, Send_Flag, FileName, Business_role, Message_ID, CurrentUser, DeclarationName };
            using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["SingleTouchPayroll"].ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
            {
                for (int i = 0; i < Columns.Length; i++)
                {
                    // Null properties are sent as DBNull, so the column is written as NULL.
                    command.Parameters.AddWithValue(Columns[i], values[i] ?? DBNull.Value);
                }
                command.Parameters.AddWithValue("loadedConversationId", (object)loadedConversationId ?? DBNull.Value);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        public IEnumerator GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        private void Load(string condition, params NpgsqlParameter[] parameters)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["SingleTouchPayroll"].ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand("SELECT " + string.Join(", ", Columns) + " FROM messagexchangestatus " + condition, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Only the first row fills this instance; later rows just become children.
                        if (rows.Count == 0)
                        {
                            Fill(reader);
                        }
                        MessageXChangeStatus row = new MessageXChangeStatus();
                        row.Fill(reader);
                        // Each child lists itself, so its HasRows is true and enumerating it
                        // yields itself.
                        row.rows.Add(row);
                        rows.Add(row);
                    }
                }
            }
        }

        private void Fill(NpgsqlDataReader reader)
        {
            // NULL arrives as DBNull, and a value of another type also fails the as-cast, so such
            // columns become "" or DateTime.MinValue instead of throwing.
            Conversation_ID = reader[0] as string ?? "";
            Send_date = reader[1] as DateTime? ?? DateTime.MinValue;
            Status_code = reader[2] as string ?? "";
            Status_desc = reader[3] as string ?? "";
            Last_update = reader[4] as DateTime? ?? DateTime.MinValue;
            Action = reader[5] as string ?? "";
            Int_tran_id = reader[6] as string ?? "";
            Send_Flag = reader[7] as string ?? "";
            FileName = reader[8] as string ?? "";
            Business_role = reader[9] as string ?? "";
            Message_ID = reader[10] as string ?? "";
            CurrentUser = reader[11] as string ?? "";
            DeclarationName = reader[12] as string ?? "";
            loadedConversationId = Conversation_ID;
        }
    }
}
