using System;
using System.Configuration;
using System.Net;

namespace Welnetec.SingleTouchPayroll
{
    /// <summary>
    /// Client of the message exchange service at the MessageXchangeUrl setting.
    /// </summary>
    public class MessageXchangeServices
    {
        /// <summary>
        /// The service's current answer for a submission: an XML document.
        /// </summary>
        public string GetMessage(string conversationId)
        {
            using (WebClient client = new WebClient())
            {
                return client.DownloadString(ConfigurationManager.AppSettings["MessageXchangeUrl"] + Uri.EscapeDataString(conversationId));
            }
        }
    }
}
