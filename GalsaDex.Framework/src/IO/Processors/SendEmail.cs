/*
 * A workflow processor that sends an email through an SMTP server. Its settings may contain
 * variable tags, which are resolved against _variables each time a message is sent. PreProcessing
 * can send one email before any item is processed. Apply runs once per item: it can send a message
 * straight away, collect the resolved attachment path into _attachmentPaths, or both.
 * PostProcessing then sends one message carrying every collected attachment and clears the list.
 * Initialise also clears that list, so a run needs Initialise first, then Apply for each item,
 * then PostProcessing last. Failures are reported through ThrowException as ProcessingException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Common.Network.SMTP;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.Common.Converters;
using System.Net.Mail;
using System.Net;

namespace GalsaDex.Framework.IO.Processors
{
    [Serializable]
    public class SendEmail : ProcessorWithPrePostSupport, IWorkFlowProcessor
    {
        #region "Fields"
        /// <summary>
        /// Defaults are empty strings rather than null, so the Length checks in Send and IsValid
        /// work even before any setting has been assigned.
        /// </summary>
        private string _smtpServer = "";
        private string _toAddress = "";
        private string _fromAddress = "";
        private string _fromName = "";
        private string _subject = "";
        private string _body = "";
        private bool _htmlFormat = false;
        private string _userName = "";
        private string _password = "";
        private string _attachmentPath = "";
        /// <summary>
        /// Collects resolved attachment paths across Apply calls for the single email sent at the
        /// end. Duplicates may pile up here; they are removed only when the message is built.
        /// </summary>
        private ArrayList _attachmentPaths = new ArrayList();
        #endregion
        #region "Constructors"
        public SendEmail() : base()
        {
        }
        #endregion
        #region "Methods"
        /// <summary>
        /// Resolves the attachment path against the variables as they stand before any item is
        /// processed, then sends one email.
        /// </summary>
        public void PreProcessing()
        {
            if (_applyBeforeProcessing == true)
            {
                string attachment = VariableUtils.ReplaceVariableTags(_attachmentPath, _variables);
                Send(attachment);
            }
        }
        public override void Apply()
        {
            // Progress is reported only as 0 and 100, even when an email is sent in between.
            PercentageChanged(0);
            // Resolved on every call, so a path built from variable tags can differ from one item
            // to the next.
            string attachment = VariableUtils.ReplaceVariableTags(_attachmentPath, _variables);
            if (_applyAfterProcessing == true)
            {
                // Empty resolved paths are not collected, which keeps empty entries out of the
                // final attachment list.
                if (attachment.Length > 0)
                {
                    _attachmentPaths.Add(attachment);
                }
            }
            // Both flags may be set at once. In that case the same attachment goes out immediately
            // and is also collected for the final email.
            if (_applyEveryTime == true)
            {
                Send(attachment);
            }
            PercentageChanged(100);
        }
        /// <summary>
        /// An empty path becomes a null array, which the overload below treats as sending no
        /// attachments.
        /// </summary>
        private void Send(string attachment)
        {
            string[] attachments = null;
            if (attachment.Length > 0)
            {
                attachments = new string[1] { attachment };
            }
            Send(attachments);
        }
        private void Send(string[] attachments)
        {
            // Local variables --
            string smtpServer = VariableUtils.ReplaceVariableTags(_smtpServer, _variables);
            // Every setting is resolved again on each send, so the checks below judge the values
            // after tag replacement, not the raw settings.
            string to = VariableUtils.ReplaceVariableTags(_toAddress, _variables);
            string from = VariableUtils.ReplaceVariableTags(_fromAddress, _variables);
            string fromName = VariableUtils.ReplaceVariableTags(_fromName, _variables);
            string subject = VariableUtils.ReplaceVariableTags(_subject, _variables);
            string body = VariableUtils.ReplaceVariableTags(_body, _variables);
            string userName = VariableUtils.ReplaceVariableTags(_userName, _variables);
            string password = VariableUtils.ReplaceVariableTags(_password, _variables);
            // Check settings are valid --
            if (smtpServer.Length == 0)
            { ThrowException(new ProcessingException("Unable to send email because the SMTP server address is empty.", this)); }
            if (to.Length == 0)
            { ThrowException(new ProcessingException("Unable to send email because the 'To Address' is empty.", this)); }
            if (from.Length == 0)
            { ThrowException(new ProcessingException("Unable to send email because the 'From Address' is empty.", this)); }
            // The format checks run only after the emptiness checks, on the resolved addresses.
            if (SMTPClient.IsValidEmail(to) == false)
            { ThrowException(new ProcessingException("Unable to send email because the 'To Address' ('" + to + "') is invalid.", this)); }
            if (SMTPClient.IsValidEmail(from) == false)
            { ThrowException(new ProcessingException("Unable to send email because the 'From Address' ('" + from + "') is invalid.", this)); }
            // Declared outside the try so the finally block can dispose it; disposing a
            // MailMessage also releases the streams of its attachments.
            MailMessage message = null;
            try
            {
                MessageChanged("Sending email to '" + to + "'...");
                SmtpClient client = new SmtpClient(smtpServer);
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                // Explicit credentials are used only when both values are non-empty. For example,
                // a user name with an empty password falls back to the default network credentials
                // of the current process.
                if (userName.Length > 0 && password.Length > 0)
                {
                    client.UseDefaultCredentials = false;
                    client.Credentials = new NetworkCredential(userName, password);
                }
                else
                {
                    client.Credentials = CredentialCache.DefaultNetworkCredentials;
                }
                // The sender is written as name followed by the address in angle brackets with no
                // space, e.g. fromName "X" gives "X<from>"; an empty name gives just "<from>".
                message = new MailMessage(fromName + "<" + from + ">", to, subject, body);
                message.IsBodyHtml = _htmlFormat;
                if (attachments != null)
                {
                    // Duplicates are dropped ignoring case, so a file collected on several Apply
                    // calls is attached only once.
                    attachments = RemoveDuplicatesFromArray(attachments);
                    foreach (string nextAttachment in attachments)
                    {
                        // A missing or unreadable file fails either here or during sending, and
                        // the failure lands in the catch below.
                        message.Attachments.Add(new Attachment(nextAttachment));
                    }
                }
                client.Send(message);
                MessageChanged("Completed sending email to '" + to + "'");
            }
            catch (Exception ex)
            {
                // Any failure, from a bad address format to an SMTP error, is wrapped with the
                // original exception kept as the inner one and its message appended.
                ThrowException(new ProcessingException("Unable to send email because: " + ex.Message, this, ex));
            }
            finally
            {
                if (message != null)
                {
                    message.Dispose();
                }
            }
        }
        /// <summary>
        /// Keeps the first occurrence of each path, compared ignoring case. For example,
        /// {"C:\A.jpg", "c:\a.jpg", "B.jpg"} gives {"C:\A.jpg", "B.jpg"}.
        /// </summary>
        private string[] RemoveDuplicatesFromArray(string[] array)
        {
            List<string> returnList = new List<string>();
            foreach (string nextItem in array)
            {
                // Exists scans the list built so far for every input item, so the cost grows with
                // the square of the number of paths.
                if (returnList.Exists(delegate(string item) { return string.Equals(item, nextItem, StringComparison.OrdinalIgnoreCase); }) == false)
                {
                    returnList.Add(nextItem);
                }
            }
            return returnList.ToArray();
        }
        /// <summary>
        /// Has nothing to release, because each MailMessage is disposed inside Send and no client
        /// is kept between calls.
        /// </summary>
        public void Dispose()
        {
        }
        /// <summary>
        /// Sends even when nothing was collected: an empty ArrayList gives an empty array, so the
        /// message simply has no attachments. The list is cleared whether or not a send happens.
        /// </summary>
        public void PostProcessing()
        {
            if (_applyAfterProcessing == true)
            {
                string[] attachments = (string[])_attachmentPaths.ToArray(typeof(string));
                Send(attachments);
            }
            _attachmentPaths.Clear();
        }
        /// <summary>
        /// Checks only the raw settings for being blank; tag resolution and address format are
        /// checked later, in Send.
        /// </summary>
        public bool IsValid()
        {
            if (_smtpServer.Length == 0)
            {
                ThrowException(new InvalidOperationSettingsException("The SMTP server address cannot be left blank.", this));
            }
            if (_toAddress.Length == 0)
            {
                ThrowException(new InvalidOperationSettingsException("The 'To Address' cannot be left blank.", this));
            }
            if (_fromAddress.Length == 0)
            {
                ThrowException(new InvalidOperationSettingsException("The 'From Address' cannot be left blank.", this));
            }
            return true;
        }
        public void Initialise()
        {
            _attachmentPaths.Clear();
        }
        public void AddCustomVariables()
        {
            if (_variables != null)
            {
            }
        }
        #endregion
        #region "Public properties"
        /// <summary>
        /// Name, Description and CategoryPath return fixed text and have no setter, so they are not
        /// part of the configurable settings.
        /// </summary>
        [PropertyInfo("Name", "The name of this image procesing action.", "Standard")]
        public string Name
        {
            get { return "Send Email"; }
        }
        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard")]
        public string Description
        {
            get { return "Sends emails to a given address. Can send one email each time it processes, or can collect settings together and send one email once all processing is complete."; }
        }
        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard")]
        public string CategoryPath
        {
            get { return "Sharing"; }
        }
        [PropertyInfo("SMTP Server", "The address of the SMTP mail server to use when sending emails", "Basic Settings", null, 0)]
        public string SMTPServer
        {
            get { return _smtpServer; }
            set { _smtpServer = value; }
        }
        [PropertyInfo("To Address", "The email address to send the message to", "Basic Settings", null, 1)]
        public string ToAddress
        {
            get { return _toAddress; }
            set { _toAddress = value; }
        }
        [PropertyInfo("From Address", "The email address the message is sent from", "Basic Settings", null, 2)]
        public string FromAddress
        {
            get { return _fromAddress; }
            set { _fromAddress = value; }
        }
        [PropertyInfo("From Name", "The name of the person or company the message is sent from", "Basic Settings", null, 3)]
        public string FromName
        {
            get { return _fromName; }
            set { _fromName = value; }
        }
        [PropertyInfo("Subject", "The subject of the message to send", "Basic Settings", null, 4)]
        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }
        [PropertyInfo("Body", "The body of the message to send.", "Basic Settings", null, 5, false, true)]
        public string Body
        {
            get { return _body; }
            set { _body = value; }
        }
        [PropertyInfo("HTML Format", "Should the body of the message be sent in HTML format?", "Basic Settings", typeof(BooleanConverter), 6)]
        public bool HTMLFormat
        {
            get { return _htmlFormat; }
            set { _htmlFormat = value; }
        }
        [PropertyInfo("Attachment Path", "The full path of an attachment file.", "Basic Settings", null, 7, typeof(FilePathHint))]
        public string AttachmentPath
        {
            get { return _attachmentPath; }
            set { _attachmentPath = value; }
        }
        [PropertyInfo("User Name", "If the SMTP mail server requires authentication this is the user name to login with", "Authentication", null, 9)]
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        [PropertyInfo("Password", "If the SMTP mail server requires authentication this is the password to login with", "Authentication", null, 10, true, false)]
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        #endregion
        #region "Events"
        #endregion
        #region "Event handling"
        private void client_Connecting(object sender, EventArgs e)
        {
            MessageChanged("Connecting...");
        }
        private void client_Connected(object sender, EventArgs e)
        {
            MessageChanged("Connected to SMTP server successfully");
        }
        private void client_Authenticating(object sender, EventArgs e)
        {
            MessageChanged("Authenticating...");
        }
        private void client_Authenticated(object sender, EventArgs e)
        {
            MessageChanged("Authenticated user successfully");
        }
        private void client_SendingMessage(object sender, EventArgs e)
        {
            MessageChanged("Sending message...");
        }
        private void client_MessageSent(object sender, EventArgs e)
        {
            MessageChanged("Message send successfully");
        }
        /// <summary>
        /// Forwards the client's reported percentage unchanged to this processor's own progress
        /// reporting.
        /// </summary>
        private void client_SendingPercentChanged(object sender, IPercentProcessedChangedArgs e)
        {
            PercentageChanged(e.Percentage);
        }
        #endregion
        #region "Private implementation (methods)"
        #endregion
        #region "Private implementation (properties)"
        #endregion
        #region "Private implementation (fields)"
        #endregion
        #region "Private implementation (events)"
        #endregion
        #region "Private implementation (event handling)"
        #endregion
    }
}
