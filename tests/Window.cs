/*
 * Test helpers that reset a PostgreSQL database and two folders, seed submissions and answer
 * files, then open the Message Status form and press its buttons. UI actions run through Dialogs,
 * which polls for modal windows on a timer, closes them and returns them so tests can read their
 * text.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Npgsql;

namespace SingleTouchPayroll.Tests
{
    /// <summary>
    /// Drives the Message Status window the way a user does, on data a test makes.
    /// </summary>
    static class Window
    {
        /// <summary>
        /// Paths are made by plain concatenation onto this value, so it has to end with a path
        /// separator.
        /// </summary>
        public static readonly string EcomHome = new Welnetec.Registry.WelnetecRegistry().EcomHome;
        /// <summary>
        /// Answer writes one XML file per conversation into this folder; if the variable is unset,
        /// Reset fails in Directory.GetFiles.
        /// </summary>
        public static readonly string Answers = Environment.GetEnvironmentVariable("MESSAGEXCHANGE_ANSWERS");

        /// <summary>
        /// Empties the database, the answers of the stand-in service and the data folder, and
        /// gives the company its ABN.
        /// </summary>
        public static void Reset()
        {
            Sql("TRUNCATE messagexchangestatus, cinfo, pay, employee");
            Sql("INSERT INTO cinfo (abn) VALUES (@p0)", "51824753556");
            foreach (string answer in Directory.GetFiles(Answers))
            {
                File.Delete(answer);
            }
            // Deleting recursively and then recreating leaves the folder present and empty,
            // whether or not it existed before.
            if (Directory.Exists(EcomHome + "SingleTouchPayroll"))
            {
                Directory.Delete(EcomHome + "SingleTouchPayroll", true);
            }
            Directory.CreateDirectory(EcomHome + "SingleTouchPayroll");
        }

        public static void Sql(string sql, params object[] values)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["SingleTouchPayroll"].ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("p" + i, values[i]);
                }
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        public static void AddSubmission(string conversationId, DateTime sendDate, string status, string action)
        {
            Sql("INSERT INTO messagexchangestatus (conversation_id, send_date, status_code, action) VALUES (@p0, @p1, @p2, @p3)", conversationId, sendDate, status, action);
        }

        /// <summary>
        /// Gives the stand-in service a final answer for the submission, with that many errors.
        /// </summary>
        public static void Answer(string conversationId, string status, int errors)
        {
            // With errors = 2 this builds two EventItem elements for payees 0 and 1, whose rule
            // texts end in 40 and 41. With zero errors it builds none.
            string events = string.Concat(Enumerable.Range(0, errors).Select(i =>
                "<EventItem><Severity.Code>Error</Severity.Code><Short.Description>Payee " + i + " has an invalid tax file number</Short.Description>" +
                "<Detailed.Description>The tax file number fails its check</Detailed.Description>" +
                "<Parameter.Identifier>RuleIdentifier</Parameter.Identifier><Parameter.Text>VR.ATO.PAYEVNT.00004" + i + "</Parameter.Text>" +
                "<Parameter.Identifier>TaxFileNumberId</Parameter.Identifier><Parameter.Text>The tax file number of payee " + i + " is not valid</Parameter.Text>" +
                "<Location.Instance.Identifier>/Payee[" + i + "]/TaxFileNumberId</Location.Instance.Identifier></EventItem>"));
            // The file is named after the conversation ID, so answering the same ID again
            // overwrites the earlier answer.
            File.WriteAllText(Path.Combine(Answers, conversationId + ".xml"),
                "<response><conversationid>" + conversationId + "</conversationid><stp_log>Answer received</stp_log><MessageLogInID>ML-" + conversationId + "</MessageLogInID>" +
                "<statuscode>" + status + "</statuscode><statusdescription>" + status + " answer</statusdescription>" + events + "</response>");
        }

        /// <summary>
        /// Runs the action. Each modal window that opens meanwhile (a message box, the details, the
        /// report) is closed and returned, in the order they opened.
        /// </summary>
        public static List<Form> Dialogs(Action action)
        {
            List<Form> dialogs = new List<Form>();
            // A Windows Forms timer ticks on the UI thread. It only fires while a message loop
            // runs, such as the loop inside a modal dialog that the action opens.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    // ToList takes a snapshot because Close changes OpenForms. The Contains check
                    // stops a dialog that is still closing from being recorded twice.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(form => form.Modal && !dialogs.Contains(form)).ToList())
                    {
                        dialogs.Add(dialog);
                        dialog.Close();
                    }
                };
                timer.Start();
                action();
            }
            // The timer is disposed once the action returns, so modal windows opened after that
            // are not caught.
            return dialogs;
        }

        /// <summary>
        /// The text of a message box.
        /// </summary>
        public static string Message(Form dialog)
        {
            // Reads a non-public instance field by reflection. If the dialog's type has no such
            // field, GetValue is called on null and throws.
            return (string)dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
        }

        public static formMessageStatus Open(out List<Form> dialogs)
        {
            formMessageStatus form = null;
            // Wrapping the constructor catches any modal window it raises. Show is modeless and
            // runs after the timer is gone.
            dialogs = Dialogs(() => form = new formMessageStatus());
            form.Show();
            return form;
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too and takes the first match. It throws if nothing matches
            // or if the match is not a T.
            return (T)form.Controls.Find(name, true)[0];
        }

        public static List<Form> Click(Form form, string button)
        {
            return Dialogs(() => Find<Button>(form, button).PerformClick());
        }

        public static string[] ReferenceIds(Form form)
        {
            // Returns the first-column text of each row, in display order.
            return Find<ListView>(form, "lvMessages").Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
        }
    }
}
