/*
 * Drives the message status window through the Window test helpers. Each test seeds submission
 * rows, opens the form, acts on its controls and reads the listed reference IDs. The tests run one
 * at a time because they share static state such as Global.GlobalUserName, the log file and the
 * seeded rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SingleTouchPayroll.Tests
{
    public class ListTests
    {
        public ListTests()
        {
            // xUnit builds a new instance for each test, so every test starts from a reset state.
            Window.Reset();
        }

        [Fact]
        public void Start_ListsTheTenNewestSubmissionsForTheUserRunningTheProgram()
        {
            // Seeds twelve rows, so the ten-newest startup list must drop days 1 and 2.
            for (int day = 1; day <= 12; day++)
            {
                Window.AddSubmission("S" + day, new DateTime(2026, 11, day), "Success", "Submit.003.00");
            }
            // Cleared so the last assertion proves that Main sets it.
            Global.GlobalUserName = "";
            string[] listed = null;
            // Main blocks in its message loop. This WinForms timer ticks inside that loop,
            // captures the list and closes the form, which lets Main return.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    foreach (formMessageStatus form in Application.OpenForms.OfType<formMessageStatus>().ToList())
                    {
                        listed = Window.ReferenceIds(form);
                        form.Close();
                    }
                };
                timer.Start();
                typeof(formMessageStatus).Assembly.EntryPoint.Invoke(null, null);
            }
            // Range(3, 10) yields days 3 to 12; reversed, it is newest first, matching ORDER BY
            // send_date DESC with LIMIT 10.
            Assert.Equal(Enumerable.Range(3, 10).Reverse().Select(day => "S" + day), listed);
            Assert.Equal(Environment.UserName, Global.GlobalUserName);
        }

        [Fact]
        public void ShowAllMessages_ListsEveryRowAndLogsTheUser()
        {
            for (int day = 1; day <= 12; day++)
            {
                Window.AddSubmission("S" + day, new DateTime(2026, 11, day), "Success", "Submit.003.00");
            }
            List<Form> dialogs;
            using (formMessageStatus form = Window.Open(out dialogs))
            {
                // Set just before the click so the log line names this user.
                Global.GlobalUserName = "payroll clerk";
                Window.Click(form, "btnShowAll");
                Assert.Equal(12, Window.ReferenceIds(form).Length);
                Assert.Contains("Clicked on Show All Message by payroll clerk...", File.ReadAllText("SingleTouchPayroll.log"));
            }
        }

        [Fact]
        public void Filter_WithSendDates_MatchesRangeStatusAndAction()
        {
            // Only A and B match every criterion: C has another status, D another action, and E
            // falls after the range.
            Window.AddSubmission("A", new DateTime(2026, 11, 2, 9, 0, 0), "Error", "Submit.003.00");
            // B is sent at 15:00 on the last day, so the expected result needs the whole "to" day
            // included.
            Window.AddSubmission("B", new DateTime(2026, 11, 16, 15, 0, 0), "Error", "Submit.003.00");
            Window.AddSubmission("C", new DateTime(2026, 11, 16, 10, 0, 0), "Success", "Submit.003.00");
            Window.AddSubmission("D", new DateTime(2026, 11, 10), "Error", "Update.003.00");
            Window.AddSubmission("E", new DateTime(2026, 11, 17, 12, 0, 0), "Error", "Submit.003.00");
            List<Form> dialogs;
            using (formMessageStatus form = Window.Open(out dialogs))
            {
                Window.Find<DateTimePicker>(form, "dtpFrom").Value = new DateTime(2026, 11, 1);
                Window.Find<DateTimePicker>(form, "dtpTo").Value = new DateTime(2026, 11, 16);
                Window.Find<ComboBox>(form, "cbMessageStatus").Text = "Error";
                Window.Find<ComboBox>(form, "cbAction").Text = "Submit.003.00";
                // Click returns the dialogs it raised; none means the filter ran without a message
                // box.
                Assert.Empty(Window.Click(form, "btnFilter"));
                Assert.Equal(new[] { "B", "A" }, Window.ReferenceIds(form));

                // No row has this status, so an empty list also shows that the earlier results are
                // replaced.
                Window.Find<ComboBox>(form, "cbMessageStatus").Text = "Warning";
                Window.Click(form, "btnFilter");
                Assert.Empty(Window.ReferenceIds(form));
            }
        }

        [Fact]
        public void Filter_WithoutSendDates_MatchesStatusAtAnyDateAndShowsStoredLastUpdate()
        {
            // A is years older than the rest, yet with the date box unchecked it still matches.
            Window.AddSubmission("A", new DateTime(2019, 7, 1), "Error", "Submit.003.00");
            Window.AddSubmission("B", new DateTime(2026, 11, 16), "Error", "Update.003.00");
            Window.AddSubmission("C", new DateTime(2026, 11, 17), "Success", "Submit.003.00");
            DateTime updated = new DateTime(2026, 11, 18, 16, 40, 5);
            Window.Sql("UPDATE messagexchangestatus SET last_update = @p0 WHERE conversation_id = @p1", updated, "B");
            List<Form> dialogs;
            using (formMessageStatus form = Window.Open(out dialogs))
            {
                Window.Find<CheckBox>(form, "chbCheck").Checked = false;
                Window.Find<ComboBox>(form, "cbMessageStatus").Text = "Error";
                Assert.Empty(Window.Click(form, "btnFilter"));
                Assert.Equal(new[] { "B", "A" }, Window.ReferenceIds(form));
                // Sub-item 4 is the stored last_update, not send_date. "hh" with "tt" gives
                // 12-hour time, so 16:40:05 shows as 04:40:05 PM.
                Assert.Equal(updated.ToString("dd MMMM yyyy hh:mm:ss tt"), Window.Find<ListView>(form, "lvMessages").Items[0].SubItems[4].Text);
            }
        }

        [Fact]
        public void SelectingARow_PutsItsReferenceIdInTheBox()
        {
            Window.AddSubmission("A", new DateTime(2026, 11, 2), "Success", "Submit.003.00");
            Window.AddSubmission("B", new DateTime(2026, 11, 3), "Error", "Submit.003.00");
            List<Form> dialogs;
            using (formMessageStatus form = Window.Open(out dialogs))
            {
                // Index 1 is A, because the list is newest first and B was sent a day later.
                Window.Find<ListView>(form, "lvMessages").Items[1].Selected = true;
                Assert.Equal("A", Window.Find<TextBox>(form, "txtReferenceID").Text);
            }
        }
    }
}
