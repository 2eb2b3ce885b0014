// Stand-in for the desktop host's mail message: addresses as strings, plain-text body, file attachments.
using System.Collections.Generic;
using System.Net.Mail;

namespace Quest.Toad.Utils.Email
{
    public partial class ToadMailMessage
    {
        public ToadMailMessage()
        {
            From = new ToadEmailAddress();
            Attachments = new ToadAttachmentCollection();
        }

        public string ToAsString { get; set; }
        public string CcAsString { get; set; }
        public string BccAsString { get; set; }
        public ToadEmailAddress From { get; private set; }
        public string Subject { get; set; }
        public string BodyPlainText { get; set; }
        public string BodyHtmlText { get; set; }
        public ToadAttachmentCollection Attachments { get; private set; }

        public MailMessage ToMailMessage()
        {
            MailMessage mail = new MailMessage();
            mail.From = new MailAddress(From.AsString);
            AddAll(mail.To, ToAsString);
            AddAll(mail.CC, CcAsString);
            AddAll(mail.Bcc, BccAsString);
            mail.Subject = Subject ?? string.Empty;
            if (!string.IsNullOrEmpty(BodyHtmlText))
            {
                mail.Body = BodyHtmlText;
                mail.IsBodyHtml = true;
            }
            else
            {
                mail.Body = BodyPlainText ?? string.Empty;
            }
            foreach (string path in Attachments)
                mail.Attachments.Add(new Attachment(path));
            return mail;
        }

        private static void AddAll(MailAddressCollection target, string addresses)
        {
            if (string.IsNullOrWhiteSpace(addresses))
                return;
            foreach (string a in addresses.Split(new[] { ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries))
                if (!string.IsNullOrWhiteSpace(a))
                    target.Add(a.Trim());
        }
    }
}
