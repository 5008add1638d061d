using System;
using System.IO;

namespace Welnetec.ErrorLog
{
    /// <summary>
    /// Appends one line a message to FileLocation\FileName. By default that is Welnetec.log in
    /// the program's folder.
    /// </summary>
    public class Logger
    {
        public string FileLocation = AppDomain.CurrentDomain.BaseDirectory;
        public string FileName = "Welnetec.log";

        public void RecordMessage(string message, Logs.Log.MessageType messageType)
        {
            File.AppendAllText(Path.Combine(FileLocation, FileName), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + messageType + " " + message + Environment.NewLine);
        }
    }
}

namespace Welnetec.ErrorLog.Logs
{
    public class Log
    {
        public enum MessageType { info, error }
    }
}
