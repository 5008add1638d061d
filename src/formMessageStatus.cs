/*
 * Shows single-touch payroll messages in a list and lets the user refresh their status, inspect a
 * saved response and reprint a payroll report. The list is filled from MessageXChangeStatus
 * queries by the two populateListView overloads and by the filter handler, which all write the
 * same six columns. RefreshMessageXChangeMessages asks MessageXchangeServices for each chosen
 * message's response, saves it as an XML file, writes the parsed status back to the database and
 * then shows only the refreshed rows. The double-click and reprint handlers read XML files from
 * disk: the first builds an error summary and the second rebuilds payroll records for
 * EmpPayReport. Methods set ErrorNumber before each risky step, so their catch blocks can report
 * where a failure happened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace SingleTouchPayroll
{
    public partial class formMessageStatus : Form
    {
        /// <summary>
        /// Progress marker shared by all methods. It is set to a code just before each step, so the
        /// catch message names the last step reached, for example "MRF008: ..." when loading or
        /// saving the response XML fails. It is never reset, so a catch that fires in a method that
        /// sets no code of its own, such as the selection handler, shows the code left by an
        /// earlier method.
        /// </summary>
        private string ErrorNumber = "";
        /// <summary>
        /// Only btnRefresh_Click uses this logger, and it keeps the Logger's default file settings.
        /// The other handlers each build a local Logger pointed at SingleTouchPayroll.log in the
        /// current working directory.
        /// </summary>
        private Welnetec.ErrorLog.Logger logger = new Welnetec.ErrorLog.Logger();

        /// <summary>
        /// Each filter combo starts with an empty entry, which leaves that criterion blank. The six
        /// list columns are set up in the order every list-filling method writes them.
        /// </summary>
        public formMessageStatus()
        {
            InitializeComponent();
            cbMessageStatus.Items.Add("");
            cbMessageStatus.Items.Add("Error");
            cbMessageStatus.Items.Add("Success");
            cbMessageStatus.Items.Add("Warning");
            cbMessageStatus.Items.Add("Pending");
            cbMessageStatus.Items.Add("Partial");
            cbAction.Items.Add("");
            cbAction.Items.Add("Submit.003.00");
            cbAction.Items.Add("Update.003.00");
            lvMessages.View = View.Details;
            lvMessages.Columns.Add("Reference ID", 160);
            // A width of 0 hides the send date column, but each row still stores the value in its
            // sub-item.
            lvMessages.Columns.Add("Send Date", 0);
            lvMessages.Columns.Add("Status Code", 100);
            lvMessages.Columns.Add("Error/Message", 180);
            lvMessages.Columns.Add("Last Updated", 180);
            // This column is hidden the same way; sub-item 5 of each row holds the message action.
            lvMessages.Columns.Add("Action", 0);
            
            // A first view is shown straight away, then pending messages are refreshed. If the
            // pending query returns rows, the refresh replaces this view with only the refreshed
            // rows; otherwise this view stays.
            populateListView("Top10");
            RefreshMessageXChangeMessages("RefereshAllPending");
            // The end picker's lower limit starts at the start picker's value, and
            // dtpFrom_ValueChanged keeps the two in step afterwards.
            dtpTo.MinDate = dtpFrom.Value;
        }

        /// <summary>
        /// Rebuilds the list from a set of reference IDs: the rows for each ID are loaded in turn
        /// and appended in list order, and an empty list leaves the view empty.
        /// RefreshMessageXChangeMessages calls this with the IDs it has just updated.
        /// </summary>
        public void populateListView(List<string> conversationIds)
        {
            try
            {
                ErrorNumber = "MSPLV001";
                // One buffer is refilled for every row, in column order: ID, send date, status
                // code, description, last update, action.
                string[] items = new string[6];
                lvMessages.Items.Clear();
                for (int i = 0; i < conversationIds.Count; i++)
                {
                    // The loop index is appended so a failure names the entry, e.g. "MSPLV002x2"
                    // for the third ID.
                    ErrorNumber = "MSPLV002x" + i;
                    Welnetec.Database.MessageXChangeStatus messageXChangeStatus = new Welnetec.Database.MessageXChangeStatus(conversationIds[i]);             
                    ErrorNumber = "MSPLV003x" + i;
                    if (messageXChangeStatus.HasRows)
                    {
                        ErrorNumber = "MSPLV004x" + i;
                        foreach (Welnetec.Database.MessageXChangeStatus item in messageXChangeStatus)
                        {
                            items[0] = item.Conversation_ID;
                            // This format gives a two-digit day, the full month name, the year and
                            // a 12-hour time with an AM/PM marker.
                            items[1] = item.Send_date.ToString("dd MMMM yyyy hh:mm:ss tt");
                            items[2] = item.Status_code;
                            // An empty description is shown as "N/A", so that case never leaves
                            // the column blank.
                            if (item.Status_desc != "")
                            {
                                items[3] = item.Status_desc;
                            }
                            else
                            {
                                items[3] = "N/A";
                            }
                            items[4] = item.Last_update.ToString("dd MMMM yyyy hh:mm:ss tt");
                            items[5] = item.Action;
                            ListViewItem itemForListView = new ListViewItem(items);
                            lvMessages.Items.Add(itemForListView);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure ends the loop: rows already added stay, and the remaining IDs are
                // skipped.
                MessageBox.Show(this.ErrorNumber + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Fills the list from a single query chosen by the argument. "All" and "Top10" map to the
        /// numeric MessageXChangeStatus constructor with 1 and 2; any other text is treated as one
        /// reference ID.
        /// </summary>
        public void populateListView(string conversationId)
        {
            try
            {
                ErrorNumber = "MSPLV005";
                Welnetec.Database.MessageXChangeStatus messageXChangeStatus;
                // The comparison is exact and case-sensitive, so "all" would be looked up as a
                // reference ID.
                if (conversationId == "All")
                {
                    ErrorNumber = "MSPLV006";
                    messageXChangeStatus = new Welnetec.Database.MessageXChangeStatus(1);
                }
                else if (conversationId == "Top10")
                {
                    ErrorNumber = "MSPLV006";
                    // This branch shares code MSPLV006 with the "All" branch, so the error code
                    // alone does not tell the two apart.
                    messageXChangeStatus = new Welnetec.Database.MessageXChangeStatus(2);
                }
                else
                {
                    ErrorNumber = "MSPLV007";
                    messageXChangeStatus = new Welnetec.Database.MessageXChangeStatus(conversationId);
                }

                string[] items = new string[6];
                // The list is cleared before the row check, so a query with no rows leaves an
                // empty list rather than the previous contents.
                lvMessages.Items.Clear();
                if (messageXChangeStatus.HasRows)
                {
                    foreach (Welnetec.Database.MessageXChangeStatus item in messageXChangeStatus)
                    {
                        ErrorNumber = "MSPLV008";
                        items[0] = item.Conversation_ID;
                        items[1] = item.Send_date.ToString("dd MMMM yyyy hh:mm:ss tt");
                        items[2] = item.Status_code;
                        if (item.Status_desc != "")
                        {
                            items[3] = item.Status_desc;
                        }
                        else
                        {
                            items[3] = "N/A";
                        }
                        items[4] = item.Last_update.ToString("dd MMMM yyyy hh:mm:ss tt");
                        items[5] = item.Action;
                        ListViewItem itemForListView = new ListViewItem(items);
                        lvMessages.Items.Add(itemForListView);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.ErrorNumber + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Logs an info entry naming the signed-in user, then runs the same pending refresh as the
        /// constructor, using the same "RefereshAllPending" keyword.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                this.logger.RecordMessage("Referesh All Pending Button was Clicked by " + Global.GlobalUserName + "...", Welnetec.ErrorLog.Logs.Log.MessageType.info);
                ErrorNumber = "MRF001";
                RefreshMessageXChangeMessages("RefereshAllPending");
            }
            catch (Exception ex)
            {
                this.logger.RecordMessage(this.ErrorNumber + ": " + ex.Message, Welnetec.ErrorLog.Logs.Log.MessageType.error);
                MessageBox.Show(this.ErrorNumber + ": " + ex.Message);
            }
        }

        /// <summary>
        /// refereshType picks the rows: "RefereshAllPending" uses the numeric constructor with 0,
        /// "RefreshOne" uses the text box's reference ID, and any other value uses 1. For each row
        /// the response is fetched and saved to disk. When the response has log content, the parsed
        /// values are written back to the database and the ID is collected, and the list is then
        /// rebuilt from those IDs. A failure on any row ends the whole refresh, and the list is not
        /// rebuilt.
        /// </summary>
        private void RefreshMessageXChangeMessages(string refereshType)
        {
            // This local logger writes to SingleTouchPayroll.log in the working directory. It is
            // created outside the try so the catch can still use it.
            Welnetec.ErrorLog.Logger logXml = new Welnetec.ErrorLog.Logger();
            logXml.FileLocation = Directory.GetCurrentDirectory();
            logXml.FileName = "SingleTouchPayroll.log";
            try
            {
                ErrorNumber = "MRF002";
                Welnetec.Database.MessageXChangeStatus messageXChangeStatusPending;
                if (refereshType == "RefereshAllPending")
                {
                    ErrorNumber = "MRF003";
                    logXml.RecordMessage("Refereshing All Pending Message...", Welnetec.ErrorLog.Logs.Log.MessageType.info);
                    messageXChangeStatusPending = new Welnetec.Database.MessageXChangeStatus(0);
                }
                else if (refereshType == "RefreshOne")
                {
                    ErrorNumber = "MRF004";
                    logXml.RecordMessage("Refereshing '" + this.txtReferenceID.Text + "'...", Welnetec.ErrorLog.Logs.Log.MessageType.info);
                    messageXChangeStatusPending = new Welnetec.Database.MessageXChangeStatus(this.txtReferenceID.Text);
                }
                else
                {
                    ErrorNumber = "MRF005";
                    logXml.RecordMessage("Refereshing All Message...", Welnetec.ErrorLog.Logs.Log.MessageType.info);
                    messageXChangeStatusPending = new Welnetec.Database.MessageXChangeStatus(1);
                }

                // Holds the IDs as read back from each response, not the IDs from the query rows.
                List<string> conversationIds = new List<string>();
                if (messageXChangeStatusPending.HasRows)
                {
                    foreach (Welnetec.Database.MessageXChangeStatus item in messageXChangeStatusPending)
                    {
                        ErrorNumber = "MRF006";
                        Welnetec.SingleTouchPayroll.MessageXchangeServices message = new Welnetec.SingleTouchPayroll.MessageXchangeServices();                        
                        logXml.RecordMessage("Getting Response for Reference ID: " + item.Conversation_ID + "...", Welnetec.ErrorLog.Logs.Log.MessageType.info);
                        // Returns the response as XML text. The text is parsed several times
                        // below, each time by a new reader over the same string.
                        string input = message.GetMessage(item.Conversation_ID);              
                        XmlReader reader = XmlReader.Create(new StringReader(input));
                        Welnetec.Database.CInfo clientInfo = new Welnetec.Database.CInfo();

                        ErrorNumber = "MRF007";
                        Welnetec.Registry.WelnetecRegistry registry = new Welnetec.Registry.WelnetecRegistry();
                        // Saved responses go in a folder under the registry's EcomHome path,
                        // created on first use.
                        string directory = registry.EcomHome + "SingleTouchPayroll\\\\Response\\\\";
                        if (!Directory.Exists(directory))
                        {
                            Directory.CreateDirectory(directory);
                        }

                        ErrorNumber = "MRF008";
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.Load(reader);
                        // The response is saved before the status check, so even one still in
                        // process is written, replacing any earlier file with the same name.
                        // lvMessages_DoubleClick later reads these files.
                        xmlDocument.Save(directory + item.Conversation_ID + "_Response.xml");                        

                        ErrorNumber = "MRF009";
                        // XmlReader only moves forward and the load above used up the first
                        // reader, so each lookup starts a new reader at the top of the text.
                        reader = XmlReader.Create(new StringReader(input));
                        reader.ReadToDescendant("stp_log");
                        // Moves from the stp_log start tag onto its first child node, whose Value
                        // is then tested.
                        reader.Read();
                        ErrorNumber = "MRF010";
                        // A Value that is empty or a lone newline counts as no log content, which
                        // the code treats as still in process. The user is told and this row is
                        // skipped, so its ID is not collected and it does not appear in the
                        // rebuilt list. With several such rows, the message box appears once for
                        // each.
                        if (reader.Value == "" || reader.Value == "\n")
                        {
                            MessageBox.Show("The message is still in process, please try again after sometime.");
                        }
                        else
                        {
                            ErrorNumber = "MRF011";
                            logXml.RecordMessage("Starting to get value from response file...", Welnetec.ErrorLog.Logs.Log.MessageType.info);
                            // Each field gets its own reader from the top, so these lookups work
                            // in whatever order the elements appear in the response.
                            reader = XmlReader.Create(new StringReader(input));
                            reader.ReadToDescendant("conversationid");
                            reader.Read();
                            string conversationidFromAction = reader.Value;

                            ErrorNumber = "MRF012";
                            reader = XmlReader.Create(new StringReader(input));
                            reader.ReadToDescendant("MessageLogInID");
                            reader.Read();
                            string messageID = reader.Value;

                            ErrorNumber = "MRF013";
                            reader = XmlReader.Create(new StringReader(input));
                            reader.ReadToDescendant("statuscode");
                            reader.Read();
                            string statusCode = reader.Value;

                            ErrorNumber = "MRF014";
                            reader = XmlReader.Create(new StringReader(input));
                            reader.ReadToDescendant("statusdescription");
                            reader.Read();
                            string statusDescription = reader.Value;

                            // Reloads the stored record by the query row's ID. The branch below
                            // either overwrites this record's fields and saves it, or adds a new
                            // record.
                            Welnetec.Database.MessageXChangeStatus messageXChangeStatusData = new Welnetec.Database.MessageXChangeStatus(item.Conversation_ID);
                            ErrorNumber = "MRF015";
                            if (item.HasRows)
                            {
                                logXml.RecordMessage("Update MessageXchange Values...", Welnetec.ErrorLog.Logs.Log.MessageType.info);
                                ErrorNumber = "MRF016";
                                messageXChangeStatusData.Conversation_ID = conversationidFromAction;
                                messageXChangeStatusData.Status_code = statusCode;
                                messageXChangeStatusData.Status_desc = statusDescription;
                                messageXChangeStatusData.Last_update = DateTime.Now;
                                // The internal transaction ID joins the ABN from CInfo and the
                                // response's ID with "_ID_"; for example, ABN 11 and ID X give
                                // "11_ID_X".
                                messageXChangeStatusData.Int_tran_id = clientInfo.ABN + "_ID_" + conversationidFromAction;
                                messageXChangeStatusData.Send_date = item.Send_date;
                                // Both branches set Send_Flag to "1".
                                messageXChangeStatusData.Send_Flag = "1";
                                messageXChangeStatusData.FileName = item.FileName;
                                messageXChangeStatusData.Action = item.Action;
                                messageXChangeStatusData.Business_role = item.Business_role;
                                // Message_ID comes from the response's MessageLogInID. The status
                                // fields come from the response, and the remaining fields are
                                // copied from the original row.
                                messageXChangeStatusData.Message_ID = messageID;
                                messageXChangeStatusData.CurrentUser = item.CurrentUser;
                                messageXChangeStatusData.DeclarationName = item.DeclarationName;
                                messageXChangeStatusData.Save();
                            }
                            else
                            {
                                logXml.RecordMessage("Added MessageXchange Values...", Welnetec.ErrorLog.Logs.Log.MessageType.info);
                                ErrorNumber = "MRF017";
                                Welnetec.Database.MessageXChangeStatus messageXChangeStatusData2 = new Welnetec.Database.MessageXChangeStatus();
                                // AddNew is called before any field is set, so the assignments
                                // below fill the new record that Save writes.
                                messageXChangeStatusData2.AddNew();
                                messageXChangeStatusData2.Conversation_ID = conversationidFromAction;
                                messageXChangeStatusData2.Status_code = statusCode;
                                messageXChangeStatusData2.Status_desc = statusDescription;
                                // This branch stamps today's date with no time part, while the
                                // update branch uses the current date and time.
                                messageXChangeStatusData2.Last_update = DateTime.Today;
                                messageXChangeStatusData2.Send_Flag = "1";
                                messageXChangeStatusData2.Int_tran_id = clientInfo.ABN + "_ID_" + conversationidFromAction;
                                messageXChangeStatusData2.Send_date = item.Send_date;
                                messageXChangeStatusData2.FileName = item.FileName;
                                messageXChangeStatusData2.Action = item.Action;
                                messageXChangeStatusData2.Business_role = item.Business_role;
                                messageXChangeStatusData2.Message_ID = messageID;
                                messageXChangeStatusData2.CurrentUser = item.CurrentUser;
                                messageXChangeStatusData2.DeclarationName = item.DeclarationName;
                                messageXChangeStatusData2.Save();
                            }
                            conversationIds.Add(conversationidFromAction);
                        }
                    }
                    ErrorNumber = "MRF018";
                    // This runs only when the query returned rows; if none did, the list keeps
                    // what it showed before.
                    populateListView(conversationIds);
                }
            }
            catch (Exception ex)
            {
                // The failure is logged with the info type and then shown to the user, prefixed
                // with the code of the failing step.
                logXml.RecordMessage(this.ErrorNumber + ": " + ex.Message, Welnetec.ErrorLog.Logs.Log.MessageType.info);
                MessageBox.Show(ErrorNumber + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Copies the selected row's reference ID into the text box, which the Refresh Status and
        /// Reprint buttons read. Returns early when nothing is selected, as when a selection is
        /// being cleared.
        /// </summary>
        private void lvMessages_SelectedIndexChanged(object sender, EventArgs e)
        {
            Welnetec.ErrorLog.Logger logXml = new Welnetec.ErrorLog.Logger();
            logXml.FileLocation = Directory.GetCurrentDirectory();
            logXml.FileName = "SingleTouchPayroll.log";
            try
            {
                if (lvMessages.SelectedItems.Count == 0) return;
                ListViewItem selectedItem = lvMessages.SelectedItems[0];
                this.txtReferenceID.Text = selectedItem.SubItems[0].Text;
            }
            catch (Exception ex)
            {
                logXml.RecordMessage(this.ErrorNumber + ": " + ex.Message, Welnetec.ErrorLog.Logs.Log.MessageType.info);
                MessageBox.Show(ErrorNumber + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Logs the click with the user's name, then reloads the list with the "All" query.
        /// </summary>
        private void btnShowAll_Click(object sender, EventArgs e)
        {
            Welnetec.ErrorLog.Logger logXml = new Welnetec.ErrorLog.Logger();
            logXml.FileLocation = Directory.GetCurrentDirectory();
            logXml.FileName = "SingleTouchPayroll.log";
            try
            {
                logXml.RecordMessage("Clicked on Show All Message by " + Global.GlobalUserName + "...", Welnetec.ErrorLog.Logs.Log.MessageType.info);
                this.populateListView("All");
            }
            catch (Exception ex)
            {
                logXml.RecordMessage(this.ErrorNumber + ": " + ex.Message, Welnetec.ErrorLog.Logs.Log.MessageType.info);
                MessageBox.Show(ErrorNumber + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Shows the saved response for the double-clicked row as a summary of its status and any
        /// errors. The file is the one RefreshMessageXChangeMessages wrote, named after the row's
        /// reference ID. If the file does not exist, the user is told and nothing else happens.
        /// </summary>
        private void lvMessages_DoubleClick(object sender, EventArgs e)
        {
            Welnetec.ErrorLog.Logger logXml = new Welnetec.ErrorLog.Logger();
            logXml.FileLocation = Directory.GetCurrentDirectory();
            logXml.FileName = "SingleTouchPayroll.log";
            XmlReader reader = null;
            try
            {
                ErrorNumber = "MSSM001";
                // Throws if no row is selected, and the catch then shows MSSM001.
                ListViewItem selectedItem = lvMessages.SelectedItems[0];                
                logXml.RecordMessage("Getting Values from XML...", Welnetec.ErrorLog.Logs.Log.MessageType.info);
                Welnetec.Registry.WelnetecRegistry toRegistry = new Welnetec.Registry.WelnetecRegistry();
                string xmlpath = toRegistry.EcomHome + "SingleTouchPayroll\\Response\\" +  selectedItem.SubItems[0].Text + "_Response.xml";
                ErrorNumber = "MSSM002";
                if (!File.Exists(xmlpath))
                {
                    MessageBox.Show("File Does Not Exist.");
                    return;
                }
                else
                {
                    ErrorNumber = "MSSM003";
                    // The reader is kept in the outer variable so the catch can close it if
                    // parsing fails.
                    reader = XmlReader.Create(xmlpath);
                    string messageLog = "";
                    string conversationID = "";
                    string statusCodeConvID = "";
                    string statusDescription = "";
                    ErrorNumber = "MSSM004";
                    List<string> errorSeverityCode = new List<string>();
                    List<string> errorShortDesc = new List<string>();
                    List<string> errorDetailDesc = new List<string>();
                    List<string> param = new List<string>();
                    List<string> paramID = new List<string>();
                    List<string> paramTxt = new List<string>();
                    // countParam counts EventItem elements and countParamTxt counts the kept
                    // Parameter.Text values; together they decide how many error blocks are
                    // printed.
                    int countParam = 0;
                    int countParamTxt = 0;
                    string returnString = "";

                    ErrorNumber = "MSSM005";
                    // A single forward pass over the whole file. Single-valued fields keep their
                    // last occurrence, and the error fields are appended in document order, so the
                    // error block for index i takes the i-th entry of each list.
                    while (reader.Read())
                    {
                        ErrorNumber = "MSSM006";
                        if (reader.IsStartElement())
                        {
                            ErrorNumber = "MSSM007";
                            switch (reader.Name)
                            {
                                case "MessageLogInID":
                                    // ReadString returns the element's text and leaves the reader
                                    // on its end tag, so the next Read carries on after it.
                                    messageLog = reader.ReadString();
                                    break;
                                case "conversationid":
                                    conversationID = reader.ReadString();
                                    break;
                                case "statuscode":
                                    statusCodeConvID = reader.ReadString();
                                    break;
                                case "statusdescription":
                                    statusDescription = reader.ReadString();
                                    break;
                                case "Severity.Code":
                                    errorSeverityCode.Add(reader.ReadString());
                                    break;
                                case "Short.Description":
                                    errorShortDesc.Add(reader.ReadString());
                                    break;
                                case "Detailed.Description":
                                    errorDetailDesc.Add(reader.ReadString());
                                    break;
                                case "Parameter.Identifier":
                                    string paramIDString = reader.ReadString();
                                    // Identifiers containing "RuleIdentifier" are dropped, so
                                    // paramID holds only the other identifiers.
                                    if (!paramIDString.Contains("RuleIdentifier"))
                                    {
                                        paramID.Add(paramIDString);
                                    }
                                    break;
                                case "Parameter.Text":
                                    string paramTxtString = reader.ReadString();
                                    // Texts containing "VR.ATO." are dropped and not counted.
                                    if (!paramTxtString.Contains("VR.ATO."))
                                    {
                                        countParamTxt++;
                                        paramTxt.Add(paramTxtString);
                                    }
                                    break;
                                case "Location.Instance.Identifier":
                                    param.Add(reader.ReadString());
                                    break;
                                case "EventItem":
                                    countParam++;
                                    break;
                            }     
                        }
                        
                    }
                    reader.Close();
                    ErrorNumber = "MSSM008";
                    // A success puts the acceptance line first; the error count is only adjusted
                    // for other statuses.
                    if (statusCodeConvID == "Success")
                    {
                        returnString = "Your report is Accepted by ATO Successfully.";
                    }
                    else
                    {
                        // Example: 6 EventItem elements and 2 kept texts give 4 error blocks,
                        // while 2 elements and 3 texts leave the count at 2.
                        if (countParam > countParamTxt)
                        {
                            countParam = countParam - countParamTxt;
                        }
                    }
                    // With no kept parameter texts, only the header fields are shown; otherwise
                    // one block per counted error follows them.
                    if (countParamTxt == 0)
                    {
                        ErrorNumber = "MSSM010";
                        logXml.RecordMessage("Message displayed...", Welnetec.ErrorLog.Logs.Log.MessageType.info);
                        returnString += "\r\nMessageLogInID: " + messageLog + "\r\nReference ID: " + conversationID + "\r\nStatus Code: " + statusCodeConvID + "\r\nDescription: " + statusDescription + "\r\n";
                    }
                    else
                    {
                        ErrorNumber = "MSSM011";
                        logXml.RecordMessage("Message displayed...", Welnetec.ErrorLog.Logs.Log.MessageType.info);
                        // Each block reads index i from five lists, so every list needs at least
                        // countParam entries. A shorter list throws, and the catch reports
                        // MSSM012x with that index.
                        for (int i = 0; i < countParam; i++)
                        {
                            ErrorNumber = "MSSM012x" + i;
                            returnString += "\r\nError Number " + i + "\r\n\r\nSeverity Code: " + errorSeverityCode[i] + "\r\nDescription: " + errorShortDesc[i] + "\r\nLocation: " + param[i] + "\r\nError ID: " + paramID[i] + "\r\nError Text: " + paramTxt[i] + "\r\n\r\n";
                            returnString += "==================\r\n";
                        }
                    }
                    // Text over 1000 characters goes to MessageXChange_Error_Log's showForm; text
                    // of exactly 1000 or fewer goes to a plain message box.
                    if (returnString.Length > 1000)
                    {
                        ErrorNumber = "MSSM013";
                        MessageXChange_Error_Log message = new MessageXChange_Error_Log();
                        message.showForm(returnString, "Message Details");
                    }
                    else
                    {
                        MessageBox.Show(returnString, "Message Details");
                    }
                }
            }
            catch (Exception ex)
            {
                // Closes the file reader when a failure happens mid-parse.
                if (reader != null) reader.Close();
                logXml.RecordMessage(this.ErrorNumber + ": " + ex.Message, Welnetec.ErrorLog.Logs.Log.MessageType.info);
                MessageBox.Show(ErrorNumber + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Keeps the end picker from going before the start date.
        /// </summary>
        private void dtpFrom_ValueChanged(object sender, EventArgs e)
        {
            this.dtpTo.MinDate = dtpFrom.Value;
        }

        /// <summary>
        /// Lists the messages that match the filter controls. The status and action combo texts are
        /// passed as they are, including the empty entry. The date range is either the picker
        /// values or DateTime.MinValue for both, depending on the check box; how each value is
        /// applied is up to the MessageXChangeStatus query.
        /// </summary>
        private void btnFilter_Click(object sender, EventArgs e)
        {
            Welnetec.ErrorLog.Logger logXml = new Welnetec.ErrorLog.Logger();
            logXml.FileLocation = Directory.GetCurrentDirectory();
            logXml.FileName = "SingleTouchPayroll.log";
            try
            {
                ErrorNumber = "MSFL001";
                DateTime startDate = this.dtpFrom.Value;
                DateTime endDate = this.dtpTo.Value;
                string sendFlag = this.cbMessageStatus.Text;
                string action = this.cbAction.Text;

                ErrorNumber = "MSFL002";
                Welnetec.Database.MessageXChangeStatus messageInfo;
                if (chbCheck.Checked == true)
                {
                    ErrorNumber = "MSFL003";
                    // Moves the upper bound one day later, so an end picked on day 10 is sent as
                    // day 11 and messages sent later on the chosen end day can still fall inside
                    // the range.
                    endDate = endDate.AddDays(1);
                    logXml.RecordMessage("Add Start Date and End Date included in filter...", Welnetec.ErrorLog.Logs.Log.MessageType.info);
                    messageInfo = new Welnetec.Database.MessageXChangeStatus(startDate, endDate, sendFlag, action);
                }
                else
                {
                    ErrorNumber = "MSFL004";
                    logXml.RecordMessage("Do not add Start Date and End Date included in filter...", Welnetec.ErrorLog.Logs.Log.MessageType.info);
                    // With the check box cleared, both dates are passed as DateTime.MinValue
                    // instead of the picker values.
                    messageInfo = new Welnetec.Database.MessageXChangeStatus(DateTime.MinValue, DateTime.MinValue, sendFlag, action);
                }
                string[] items = new string[6];
                
                // The list is cleared before the row check, so a filter with no matches leaves an
                // empty list.
                lvMessages.Items.Clear();
                if (messageInfo.HasRows)
                {                    
                    ErrorNumber = "MSFL005";
                    foreach (Welnetec.Database.MessageXChangeStatus item in messageInfo)
                    {
                        items[0] = item.Conversation_ID;
                        items[1] = item.Send_date.ToString("dd MMMM yyyy hh:mm:ss tt");
                        items[2] = item.Status_code;
                        if (item.Status_desc != "")
                        {
                            items[3] = item.Status_desc;
                        }
                        else
                        {
                            items[3] = "N/A";
                        }
                        items[4] = item.Last_update.ToString("dd MMMM yyyy hh:mm:ss tt");
                        items[5] = item.Action;
                        ListViewItem itemForListView = new ListViewItem(items);
                        // One log entry is written for each row added.
                        logXml.RecordMessage("Adding Items to ListView...", Welnetec.ErrorLog.Logs.Log.MessageType.info);
                        lvMessages.Items.Add(itemForListView);
                    }            
                }
            }
            catch (Exception ex)
            {
                logXml.RecordMessage(this.ErrorNumber + ": " + ex.Message, Welnetec.ErrorLog.Logs.Log.MessageType.info);
                MessageBox.Show(ErrorNumber + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Refreshes the single reference ID in the text box, which is filled by selecting a row or
        /// typed by the user. RefreshMessageXChangeMessages catches its own errors, so this catch
        /// only sees what escapes it.
        /// </summary>
        private void btnRefreshRefID_Click(object sender, EventArgs e)
        {
            try
            {
                RefreshMessageXChangeMessages("RefreshOne");
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.ErrorNumber + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds payroll records from the sent file named after the reference ID and hands them
        /// to EmpPayReport. The file is in the SingleTouchPayroll folder itself, not its Response
        /// subfolder. Values are gathered as the file is read, and after every start element they
        /// are tested; once a full set is present, a record is built and the per-record values are
        /// cleared.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            XmlReader reader = null;
            try
            {
                string fileName = txtReferenceID.Text + ".xml";
                Welnetec.Registry.WelnetecRegistry registry = new Welnetec.Registry.WelnetecRegistry();
                string xmlpath = registry.EcomHome + "SingleTouchPayroll\\" + fileName;
                if (!System.IO.File.Exists(xmlpath))
                {
                    MessageBox.Show("File Does Not Exist.");
                    return;
                }
                else
                {
                    ErrorNumber = "MSSM003";
                    reader = XmlReader.Create(xmlpath);
                    string gross, empPayNumId, taxWithheld, totalGross, payAsYouGoWithholding, employerContributionsSuperannuationGuarantee, employerReportable, individualNonBusinessEmploymentAllowances, oldPaymentDate, employmentEndDate, status;
                    gross = "";
                    taxWithheld = "";
                    empPayNumId = "";
                    oldPaymentDate = "";
                    totalGross = "";
                    payAsYouGoWithholding = "";
                    employerContributionsSuperannuationGuarantee = "";
                    employerReportable = "";
                    status = "";
                    individualNonBusinessEmploymentAllowances = "";
                    employmentEndDate = "";
                    // Records are added in the order their value sets complete during reading.
                    List<Welnetec.Database.StpPayroll> payrollForCrystal = new List<Welnetec.Database.StpPayroll>();
                    ErrorNumber = "MSSM005";
                    while (reader.Read())
                    {
                        ErrorNumber = "MSSM006";
                        if (reader.IsStartElement())
                        {
                            ErrorNumber = "MSSM007";
                            // Each element name is tested in turn, and only a match reads the
                            // element's text.
                            if (reader.Name == "EndD")
                            {
                                oldPaymentDate = reader.ReadString();
                            }

                            if (reader.Name == "EmploymentPayrollNumberId")
                            {
                                empPayNumId = reader.ReadString();
                            }

                            if (reader.Name == "GrossA")
                            {
                                gross = reader.ReadString();
                            }

                            if (reader.Name == "TaxWithheldA")
                            {
                                taxWithheld = reader.ReadString();
                            }
                            if (reader.Name == "TotalGrossPaymentsWithholdingA")
                            {
                                totalGross = reader.ReadString();
                            }
                            if (reader.Name == "PayAsYouGoWithholdingTaxWithheldA")
                            {
                                payAsYouGoWithholding = reader.ReadString();
                            }
                            if (reader.Name == "EmployerContributionsSuperannuationGuaranteeA")
                            {
                                employerContributionsSuperannuationGuarantee = reader.ReadString();
                            }
                            if (reader.Name == "EmployerReportableA")
                            {
                                employerReportable = reader.ReadString();
                            }
                            if (reader.Name == "IndividualNonBusinessEmploymentAllowancesA")
                            {
                                individualNonBusinessEmploymentAllowances = reader.ReadString();
                            }
                            
                            if (reader.Name == "EmploymentEndD")
                            {
                                employmentEndDate = reader.ReadString();
                            }

                            // A SUBMIT record needs all eight of these values. For example, once
                            // EndD, EmploymentPayrollNumberId, GrossA, TaxWithheldA, the two total
                            // amounts and the two employer amounts have all been read, the start
                            // element that supplied the last of them triggers the record in that
                            // same pass.
                            if (gross != "" && oldPaymentDate != "" && taxWithheld != "" && empPayNumId != "" && totalGross != "" && payAsYouGoWithholding != "" && employerContributionsSuperannuationGuarantee != "" && employerReportable != "")
                            {
                                status = "SUBMIT";
                                Welnetec.Database.StpPayroll stpPayInfo = new Welnetec.Database.StpPayroll();
                                stpPayInfo.empID = empPayNumId;
                                // DateTime.Parse and the float and decimal parses follow the
                                // current culture. Text that does not parse throws, and the catch
                                // shows MSSM007.
                                stpPayInfo.paidDate = DateTime.Parse(oldPaymentDate);
                                stpPayInfo.empYTDGross = float.Parse(gross);
                                stpPayInfo.empYTDTaxHold = float.Parse(taxWithheld);
                                stpPayInfo.totalGrossPay = decimal.Parse(totalGross);
                                stpPayInfo.totalTaxHold = decimal.Parse(payAsYouGoWithholding);
                                stpPayInfo.superComp = decimal.Parse(employerContributionsSuperannuationGuarantee);
                                stpPayInfo.superEmp = decimal.Parse(employerReportable);
                                // Optional values are applied only when present. An allowance or
                                // end date read after the record completes is carried into the
                                // next record instead.
                                if (individualNonBusinessEmploymentAllowances != "") stpPayInfo.empAllowTax = decimal.Parse(individualNonBusinessEmploymentAllowances);
                                if (employmentEndDate != "") stpPayInfo.empTermDate = Convert.ToDateTime(employmentEndDate);

                                // Looks up the employee for this pay date and ID. The given name,
                                // gross pay and tax withheld come from this lookup, cast to float.
                                Welnetec.Database.StpEmployee employee = new Welnetec.Database.StpEmployee(stpPayInfo.paidDate, empPayNumId, "stpReprint");
                                stpPayInfo.givenName = employee._firstname;
                                stpPayInfo.grossPay = (float)employee._grossPay;
                                stpPayInfo.taxHold = (float)employee._taxHold;

                                payrollForCrystal.Add(stpPayInfo);
                                // The per-record values are cleared here. totalGross and
                                // payAsYouGoWithholding are not cleared, so later records keep the
                                // totals already read until new ones arrive.
                                gross = "";
                                taxWithheld = "";
                                empPayNumId = "";
                                oldPaymentDate = "";
                                employerReportable = "";
                                employerContributionsSuperannuationGuarantee = "";
                                individualNonBusinessEmploymentAllowances = "";
                                employmentEndDate = "";
                            }
                            // status latches: once any SUBMIT record has been built, this UPDATE
                            // path is not used again for the rest of the file.
                            if (status != "SUBMIT")
                            {
                                // An UPDATE record needs only six values, not the two totals, and
                                // stores both totals as 0; it does not use the end date. Before
                                // the first SUBMIT, this path can fire as soon as those six are
                                // present, even if totals for the same record come later.
                                if (gross != "" && oldPaymentDate != "" && taxWithheld != "" && empPayNumId != "" && employerContributionsSuperannuationGuarantee != "" && employerReportable != "")
                                {
                                    status = "UPDATE";
                                    Welnetec.Database.StpPayroll stpPayInfo = new Welnetec.Database.StpPayroll();
                                    stpPayInfo.empID = empPayNumId;
                                    stpPayInfo.paidDate = DateTime.Parse(oldPaymentDate);
                                    stpPayInfo.empYTDGross = float.Parse(gross);
                                    stpPayInfo.empYTDTaxHold = float.Parse(taxWithheld);
                                    stpPayInfo.totalGrossPay = 0;
                                    stpPayInfo.totalTaxHold = 0;
                                    stpPayInfo.superComp = decimal.Parse(employerContributionsSuperannuationGuarantee);
                                    stpPayInfo.superEmp = decimal.Parse(employerReportable);
                                    if (individualNonBusinessEmploymentAllowances != "") stpPayInfo.empAllowTax = decimal.Parse(individualNonBusinessEmploymentAllowances);

                                    Welnetec.Database.StpEmployee employee = new Welnetec.Database.StpEmployee(stpPayInfo.paidDate, empPayNumId, "stpReprint");
                                    stpPayInfo.givenName = employee._firstname;
                                    stpPayInfo.grossPay = (float)employee._grossPay;
                                    stpPayInfo.taxHold = (float)employee._taxHold;

                                    payrollForCrystal.Add(stpPayInfo);
                                    gross = "";
                                    taxWithheld = "";
                                    empPayNumId = "";
                                    oldPaymentDate = "";
                                    employerReportable = "";
                                    employerContributionsSuperannuationGuarantee = "";
                                    individualNonBusinessEmploymentAllowances = "";
                                    employmentEndDate = "";
                                }
                            }
                        }
                    }
                    // The reader is closed before the report is shown; if reading fails, the catch
                    // closes it instead.
                    reader.Close();
                    EmpPayReport empPayReport = new EmpPayReport();
                    // Passes every built record to the report, which may be none.
                    empPayReport.showReport(payrollForCrystal);
                }
            }
            catch (Exception ex)
            {
                if (reader != null) reader.Close();
                MessageBox.Show(this.ErrorNumber + ": " + ex.Message);
            }
        }
    }
}
