/*
 * Shows a list of pay summaries in a modal window through the report file EmpPayReport.rpt, which
 * is read from the program's folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace SingleTouchPayroll
{
    public partial class EmpPayReport : Form
    {
        public EmpPayReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the pay summaries in the report EmpPayReport.rpt beside the program.
        /// </summary>
        public void showReport(List<Welnetec.Database.StpPayroll> payroll)
        {
            ReportDocument report = new ReportDocument();
            // Uses the base directory, not the working directory, so the file must sit beside the
            // executable. If it is missing, Load throws before any window opens.
            report.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EmpPayReport.rpt"));
            report.SetDataSource(payroll);
            crystalReportViewer1.ReportSource = report;
            // Blocks until the user closes the window.
            this.ShowDialog();
        }
    }
}
