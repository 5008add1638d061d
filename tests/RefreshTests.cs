/*
 * Checks how the status window asks the message service about pending submissions: at start, on
 * Refresh, for one reference ID, and when a row is double-clicked. Window.Answer sets the
 * service's reply for a conversation. A pending row without a reply gets the still-in-process
 * message and keeps its Pending status. Final replies are saved to the table and as a response
 * file under EcomHome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SingleTouchPayroll.Tests
{
    public class RefreshTests
    {
        /// <summary>
        /// The message expected for a pending row that has no final reply.
        /// </summary>
        private const string StillInProcess = "The message is still in process, please try again after sometime.";

        public RefreshTests()
        {
            Window.Reset();
        }

        [Fact]
        public void RefreshAllPending_SavesFinalAnswersAndListsThem()
        {
            Window.AddSubmission("S1", new DateTime(2026, 11, 2), "Success", "Submit.003.00");
            List<Form> dialogs;
            using (formMessageStatus form = Window.Open(out dialogs))
            {
                // Added after Open, so only the Refresh click can pick it up.
                Window.AddSubmission("P1", new DateTime(2026, 12, 1), "Pending", "Submit.003.00");
                Window.Answer("P1", "Warning", 0);
                Assert.Empty(Window.Click(form, "btnRefresh"));

                // After refreshing, the list shows only the rows just refreshed, so S1 drops out.
                Assert.Equal(new[] { "P1" }, Window.ReferenceIds(form));
                Assert.Contains("<MessageLogInID>ML-P1</MessageLogInID>", File.ReadAllText(Window.EcomHome + "SingleTouchPayroll/Response/P1_Response.xml"));
                Welnetec.Database.MessageXChangeStatus row = new Welnetec.Database.MessageXChangeStatus("P1");
                // Status, description, message log ID, transaction ID and send flag all come from
                // the saved reply.
                Assert.Equal(new[] { "Warning", "Warning answer", "ML-P1", "51824753556_ID_P1", "1" }, new[] { row.Status_code, row.Status_desc, row.Message_ID, row.Int_tran_id, row.Send_Flag });
                // Last_update is set at refresh time, so it lies within the last minute.
                Assert.InRange(row.Last_update, DateTime.Now.AddMinutes(-1), DateTime.Now);
            }
        }

        [Fact]
        public void Start_AsksForEachPendingRowAndLeavesOneStillInProcess()
        {
            Window.AddSubmission("P1", new DateTime(2026, 12, 1), "Pending", "Submit.003.00");
            Window.AddSubmission("P2", new DateTime(2026, 12, 2), "Pending", "Update.003.00");
            Window.Answer("P1", "Success", 0);
            List<Form> dialogs;
            using (formMessageStatus form = Window.Open(out dialogs))
            {
                // P2 has no reply, so exactly one box appears and only P1 is listed.
                Assert.Equal(new[] { StillInProcess }, dialogs.Select(Window.Message));
                Assert.Equal(new[] { "P1" }, Window.ReferenceIds(form));
                Assert.Equal("Pending", new Welnetec.Database.MessageXChangeStatus("P2").Status_code);
                Assert.Equal("Success", new Welnetec.Database.MessageXChangeStatus("P1").Status_code);
            }
        }

        [Fact]
        public void RefreshStatus_AsksForTheReferenceIdInTheBoxOnly()
        {
            Window.AddSubmission("P1", new DateTime(2026, 12, 1), "Pending", "Submit.003.00");
            Window.AddSubmission("P2", new DateTime(2026, 12, 2), "Pending", "Submit.003.00");
            List<Form> dialogs;
            using (formMessageStatus form = Window.Open(out dialogs))
            {
                // The replies are set after Open, so startup saw neither and only the button
                // decides which row changes.
                Window.Answer("P1", "Error", 1);
                Window.Answer("P2", "Success", 0);
                Window.Find<TextBox>(form, "txtReferenceID").Text = "P2";
                Assert.Empty(Window.Click(form, "btnRefreshRefID"));

                Assert.Equal(new[] { "P2" }, Window.ReferenceIds(form));
                Assert.Equal("Success", new Welnetec.Database.MessageXChangeStatus("P2").Status_code);
                // P1 has a reply too, yet it stays Pending because its ID was not in the box.
                Assert.Equal("Pending", new Welnetec.Database.MessageXChangeStatus("P1").Status_code);
            }
        }

        [Fact]
        public void DoubleClick_ShowsTheSavedAnswer_ShortInABoxAndLongInTheDetailsWindow()
        {
            Window.AddSubmission("OK", new DateTime(2026, 12, 1), "Pending", "Submit.003.00");
            Window.AddSubmission("BAD", new DateTime(2026, 12, 2), "Pending", "Submit.003.00");
            Window.AddSubmission("OLD", new DateTime(2026, 11, 2), "Success", "Submit.003.00");
            Window.Answer("OK", "Success", 0);
            Window.Answer("BAD", "Error", 8);
            List<Form> dialogs;
            using (formMessageStatus form = Window.Open(out dialogs))
            {
                // Show All lists OLD, which is not pending.
                Window.Click(form, "btnShowAll");
                string okDetails = Window.Message(DoubleClick(form, "OK").Single());
                // A success reply shows in a message box, with its lines joined by CRLF.
                Assert.StartsWith("Your report is Accepted by ATO Successfully.", okDetails);
                Assert.Contains("MessageLogInID: ML-OK\r\nReference ID: OK\r\nStatus Code: Success", okDetails);

                // An error reply with eight entries goes to the scrollable details window instead
                // of a message box.
                MessageXChange_Error_Log details = Assert.IsType<MessageXChange_Error_Log>(DoubleClick(form, "BAD").Single());
                string badDetails = details.Controls[0].Text;
                Assert.Equal("Message Details", details.Text);
                // Split yields one more part than there are separators, so subtracting one counts
                // separators; one is expected per error.
                Assert.Equal(8, badDetails.Split(new[] { "==================" }, StringSplitOptions.None).Length - 1);
                Assert.Contains("Error Number 7\r\n\r\nSeverity Code: Error\r\nDescription: Payee 7 has an invalid tax file number\r\nLocation: /Payee[7]/TaxFileNumberId\r\nError ID: TaxFileNumberId\r\nError Text: The tax file number of payee 7 is not valid", badDetails);

                // OLD was never refreshed, so it has no saved response file.
                Assert.Equal("File Does Not Exist.", Window.Message(DoubleClick(form, "OLD").Single()));
            }
        }

        /// <summary>
        /// Selects the row and calls the protected OnDoubleClick by reflection, since there is no
        /// public way to raise DoubleClick. Returns the dialogs opened meanwhile.
        /// </summary>
        private static List<Form> DoubleClick(Form form, string conversationId)
        {
            ListView list = Window.Find<ListView>(form, "lvMessages");
            list.Items.Cast<ListViewItem>().Single(item => item.Text == conversationId).Selected = true;
            MethodInfo onDoubleClick = typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance);
            return Window.Dialogs(() => onDoubleClick.Invoke(list, new object[] { EventArgs.Empty }));
        }
    }
}
