using System.Windows.Forms;

namespace SingleTouchPayroll
{
    public partial class MessageXChange_Error_Log : Form
    {
        public MessageXChange_Error_Log()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows a text too long for a message box, scrollable, under the given title.
        /// </summary>
        public void showForm(string text, string title)
        {
            this.txtMessage.Text = text;
            this.Text = title;
            this.ShowDialog();
        }
    }
}
