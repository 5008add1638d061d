/*
 * Tests the Print button. It reads the submission file named by the reference ID from the
 * SingleTouchPayroll folder under EcomHome and shows one EmpPayReport row per payee. The
 * constructor seeds Ann (E1) with one pay and Bob (E2) with two pays on different days.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SingleTouchPayroll.Tests
{
    public class ReprintTests
    {
        public ReprintTests()
        {
            Window.Reset();
            Window.Sql("INSERT INTO employee (payroll_number_id, firstname) VALUES (@p0, @p1), (@p2, @p3)", "E1", "Ann", "E2", "Bob");
            // E2's two pays check that the row takes the pay matching the payee's EndD (2000 and
            // 450), not the other one (1900 and 400).
            Window.Sql("INSERT INTO pay (payroll_number_id, paid_date, gross_pay, tax_hold) VALUES (@p0, @p2, @p4, @p5), (@p1, @p2, @p6, @p7), (@p1, @p3, @p8, @p9)",
                "E1", "E2", new DateTime(2026, 11, 30), new DateTime(2026, 11, 16), 1000.50m, 200m, 2000m, 450m, 1900m, 400m);
        }

        [Fact]
        public void Reprint_SubmitFile_ListsEachEmployeeWithThisPayAndTheYearToDate()
        {
            // The Payer totals appear on every row; each Payee's GrossA and TaxWithheldA become
            // its year-to-date amounts.
            File.WriteAllText(Window.EcomHome + "SingleTouchPayroll/REF1.xml", "<PAYEVNT><Payer><TotalGrossPaymentsWithholdingA>3000.50</TotalGrossPaymentsWithholdingA><PayAsYouGoWithholdingTaxWithheldA>650</PayAsYouGoWithholdingTaxWithheldA></Payer>"
                + Payee("E1", "12000.50", "2400") + Payee("E2", "24000", "5400") + "</PAYEVNT>");
            List<Form> dialogs;
            using (formMessageStatus form = Window.Open(out dialogs))
            {
                Window.Find<TextBox>(form, "txtReferenceID").Text = "NOFILE";
                // A reference ID without a file gives this message box and no report.
                Assert.Equal("File Does Not Exist.", Window.Message(Window.Click(form, "btnPrint").Single()));

                Window.Find<TextBox>(form, "txtReferenceID").Text = "REF1";
                Form report = Assert.IsType<EmpPayReport>(Window.Click(form, "btnPrint").Single());
                // Float amounts drop trailing zeros (1000.5), while totalGrossPay, a decimal read
                // from the file, keeps "3000.50".
                Assert.Equal(new[] { "E1 Ann 1000.5 200 12000.5 2400 3000.50", "E2 Bob 2000 450 24000 5400 3000.50" }, Rows(report, "empID", "givenName", "grossPay", "taxHold", "empYTDGross", "empYTDTaxHold", "totalGrossPay"));
            }
        }

        [Fact]
        public void Reprint_UpdateFile_HasNoPayerTotals()
        {
            // An update file has no Payer element, so the totals fall back to 0.
            File.WriteAllText(Window.EcomHome + "SingleTouchPayroll/REF2.xml", "<PAYEVNT>" + Payee("E2", "24000", "5400") + "</PAYEVNT>");
            List<Form> dialogs;
            using (formMessageStatus form = Window.Open(out dialogs))
            {
                Window.Find<TextBox>(form, "txtReferenceID").Text = "REF2";
                Form report = Assert.IsType<EmpPayReport>(Window.Click(form, "btnPrint").Single());
                // The superComp value of 1140 comes from
                // EmployerContributionsSuperannuationGuaranteeA.
                Assert.Equal(new[] { "E2 Bob 2000 450 24000 0 1140 0" }, Rows(report, "empID", "givenName", "grossPay", "taxHold", "empYTDGross", "totalGrossPay", "superComp", "totalTaxHold"));
            }
        }

        /// <summary>
        /// Builds a Payee element with a fixed EndD, a super guarantee of 1140 and a reportable
        /// amount of 0.
        /// </summary>
        private static string Payee(string payrollNumberId, string gross, string taxWithheld)
        {
            return "<Payee><EmploymentPayrollNumberId>" + payrollNumberId + "</EmploymentPayrollNumberId><EndD>2026-11-30</EndD><GrossA>" + gross + "</GrossA><TaxWithheldA>" + taxWithheld + "</TaxWithheldA>"
                + "<EmployerContributionsSuperannuationGuaranteeA>1140</EmployerContributionsSuperannuationGuaranteeA><EmployerReportableA>0</EmployerReportableA></Payee>";
        }

        /// <summary>
        /// The report's rows, as the viewer lists them: the named columns, joined by spaces.
        /// </summary>
        private static string[] Rows(Form report, params string[] columns)
        {
            // The viewer is the report window's only control.
            ListView viewer = (ListView)report.Controls[0];
            // Single fails the test if a column name is missing or repeated.
            int[] indexes = columns.Select(name => viewer.Columns.Cast<ColumnHeader>().Single(column => column.Text == name).Index).ToArray();
            return viewer.Items.Cast<ListViewItem>().Select(item => string.Join(" ", indexes.Select(i => item.SubItems[i].Text))).ToArray();
        }
    }
}
