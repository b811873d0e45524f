/*
 * Holds the parts of one mail message as plain settable properties, with no validation or
 * behaviour of its own: recipient, sender, body, subject, copy recipient and a list of attachment
 * strings.
 */
using System.Collections.Generic;
using System.Net.Mail;

namespace GalsaDex.Framework.Common.Network.SMTP
{
    public class Message
    {
        private string _to;
        public string To
        {
            get { return _to; }
            set { _to = value; }
        }
        private string _from;
        public string From
        {
            get { return _from; }
            set { _from = value; }
        }
        private string _body;
        public string Body
        {
            get { return _body; }
            set { _body = value; }
        }
        private string _subject;
        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }
        private string _cc;
        public string CC
        {
            get { return _cc; }
            set { _cc = value; }
        }
        /// <summary>
        /// The class never creates the attachment list, so it stays null until a caller assigns
        /// one.
        /// </summary>
        private List<string> _attachments;
        public List<string> Attachments
        {
            get { return _attachments; }
            set { _attachments = value; }
        }

       

    }





}
