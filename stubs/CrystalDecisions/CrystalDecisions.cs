// Stand-in for the Crystal Reports runtime, a report renderer that no package registry here
// serves and that does not run on these machines. It has only the members the program calls.
// The report file is not rendered: the viewer lists the report's records, one row each, with a
// column for each of their public properties.
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
        internal IEnumerable DataSource;

        public void Load(string filename)
        {
            if (!File.Exists(filename))
            {
                throw new FileNotFoundException("Load report failed.", filename);
            }
        }

        public void SetDataSource(IEnumerable enumerable)
        {
            DataSource = enumerable;
        }
    }
}

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : ListView
    {
        private object reportSource;

        public CrystalReportViewer()
        {
            View = View.Details;
            GridLines = true;
        }

        public object ReportSource
        {
            get { return reportSource; }
            set
            {
                reportSource = value;
                foreach (object record in ((CrystalReports.Engine.ReportDocument)value).DataSource)
                {
                    PropertyInfo[] properties = record.GetType().GetProperties();
                    if (Columns.Count == 0)
                    {
                        foreach (PropertyInfo property in properties)
                        {
                            Columns.Add(property.Name, 100);
                        }
                    }
                    Items.Add(new ListViewItem(properties.Select(property => string.Concat(property.GetValue(record))).ToArray()));
                }
            }
        }
    }
}
