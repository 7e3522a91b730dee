// Stand-in for the paid Aspose.Email library (not to be had here): a mail message that hands its
// MIME reading and writing on to MimeKit. Only the members that OstFileExporter calls are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Email.Mime;
using MimeKit;
using System.Net;
using System.Text.RegularExpressions;
using ContentType = Aspose.Email.Mime.ContentType;

namespace Aspose.Email
{
    public class MailAddress
    {
        public string Address { get; set; }
        public string DisplayName { get; set; }

        public MailAddress(string address) : this(address, null) { }

        public MailAddress(string address, string displayName)
        {
            MailboxAddress parsed;
            if (MailboxAddress.TryParse(address ?? string.Empty, out parsed))
            {
                Address = parsed.Address;
                DisplayName = string.IsNullOrEmpty(displayName) ? parsed.Name : displayName;
            }
            else
            {
                Address = (address ?? string.Empty).Trim();
                DisplayName = displayName;
            }
        }

        public static implicit operator MailAddress(string address)
        {
            return string.IsNullOrWhiteSpace(address) ? null : new MailAddress(address);
        }

        internal MailboxAddress ToMailbox()
        {
            return new MailboxAddress(DisplayName ?? string.Empty, Address);
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(DisplayName) ? Address : "\"" + DisplayName + "\" <" + Address + ">";
        }
    }

    /// <summary>Addresses as the code assigns them: "a@x.com; b@y.com" (";" or "," between).</summary>
    public class MailAddressCollection : List<MailAddress>
    {
        public static implicit operator MailAddressCollection(string addresses)
        {
            MailAddressCollection list = new MailAddressCollection();
            foreach (string one in (addresses ?? string.Empty).Split(';', ','))
                if (one.Trim() != string.Empty)
                    list.Add(new MailAddress(one.Trim()));
            return list;
        }

        public override string ToString()
        {
            return string.Join("; ", this.Select(a => a.ToString()));
        }
    }

    public class HeaderCollection : List<KeyValuePair<string, string>>
    {
        public void Add(string name, string value)
        {
            Add(new KeyValuePair<string, string>(name, value));
        }

        public string Get(string name)
        {
            foreach (KeyValuePair<string, string> h in this)
                if (string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase))
                    return h.Value;
            return null;
        }
    }

    public class Attachment
    {
        public string Name { get; set; }
        public ContentType ContentType { get; set; }
        public byte[] Data { get; set; }

        /// <summary>Reads the file at once: callers delete it right after.</summary>
        public Attachment(string fileName)
            : this(File.ReadAllBytes(fileName), Path.GetFileName(fileName)) { }

        public Attachment(Stream contentStream, string name)
            : this(ReadAll(contentStream), name) { }

        internal Attachment(byte[] data, string name)
        {
            Data = data;
            Name = name;
            ContentType = new ContentType(MimeTypes.GetMimeType(name ?? "file.bin"));
        }

        internal static byte[] ReadAll(Stream stream)
        {
            MemoryStream ms = new MemoryStream();
            stream.CopyTo(ms);
            return ms.ToArray();
        }
    }

    public class AttachmentCollection : List<Attachment>, IDisposable
    {
        public void Dispose()
        {
            Clear();
        }
    }

    public class LinkedResource
    {
        public string ContentId { get; set; }
        public TransferEncoding TransferEncoding { get; set; }
        public ContentType ContentType { get; set; }
        public byte[] Data { get; set; }

        public LinkedResource(Stream contentStream, string mediaType)
        {
            Data = Attachment.ReadAll(contentStream);
            ContentType = new ContentType(mediaType);
            ContentId = Guid.NewGuid().ToString();
        }

        public LinkedResource(string fileName, string mediaType)
            : this(new MemoryStream(File.ReadAllBytes(fileName)), mediaType) { }
    }

    public class LinkedResourceCollection : List<LinkedResource>
    {
    }

    public class AlternateView
    {
        public string Content { get; set; }
        public ContentType ContentType { get; set; }
        public LinkedResourceCollection LinkedResources { get; private set; }

        AlternateView(string content, ContentType contentType)
        {
            Content = content;
            ContentType = contentType ?? new ContentType("text/plain");
            LinkedResources = new LinkedResourceCollection();
        }

        public static AlternateView CreateAlternateViewFromString(string content, ContentType contentType)
        {
            return new AlternateView(content, contentType);
        }

        public static AlternateView CreateAlternateViewFromString(string content, Encoding encoding, string mediaType)
        {
            ContentType type = new ContentType(mediaType);
            if (encoding != null)
                type.CharSet = encoding.WebName;
            return new AlternateView(content, type);
        }
    }

    public class AlternateViewCollection : List<AlternateView>
    {
    }

    public class SaveOptions
    {
        internal bool Msg;
        internal bool Emlx;

        public static SaveOptions DefaultEml { get { return new SaveOptions(); } }
        public static SaveOptions DefaultEmlx { get { return new SaveOptions { Emlx = true }; } }
        public static SaveOptions DefaultMsg { get { return new SaveOptions { Msg = true }; } }
    }

    public class MailMessage : IDisposable
    {
        public MailAddress From { get; set; }
        public MailAddress Sender { get; set; }
        public MailAddressCollection To { get; set; }
        public MailAddressCollection CC { get; set; }
        public MailAddressCollection Bcc { get; set; }
        public string Subject { get; set; }
        public DateTime Date { get; set; }
        public string Body { get; set; }
        public bool IsBodyHtml { get; set; }
        public Encoding BodyEncoding { get; set; }
        public bool IsDraft { get; set; }
        public HeaderCollection Headers { get; private set; }
        public AttachmentCollection Attachments { get; private set; }
        public AlternateViewCollection AlternateViews { get; private set; }

        string htmlBody;

        public string HtmlBody
        {
            get { return htmlBody; }
            set { htmlBody = value; IsBodyHtml = true; }
        }

        /// <summary>The HTML body as plain text.</summary>
        public string HtmlBodyText
        {
            get { return string.IsNullOrEmpty(htmlBody) ? string.Empty : WebUtility.HtmlDecode(Regex.Replace(htmlBody, "<[^>]*>", string.Empty)).Trim(); }
        }

        public MailMessage()
        {
            To = new MailAddressCollection();
            CC = new MailAddressCollection();
            Bcc = new MailAddressCollection();
            Headers = new HeaderCollection();
            Attachments = new AttachmentCollection();
            AlternateViews = new AlternateViewCollection();
            Subject = string.Empty;
            Body = string.Empty;
            htmlBody = string.Empty;
        }

        /// <summary>
        /// Does nothing in this stub, while Aspose.Email's MailMessage releases the resources the
        /// message holds when it is disposed.
        /// </summary>
        public void Dispose()
        {
        }

        static void AddAll(InternetAddressList list, MailAddressCollection addresses)
        {
            if (addresses != null)
                foreach (MailAddress a in addresses)
                    list.Add(a.ToMailbox());
        }

        /// <summary>The message as MIME: everything above survives the trip through MimeKit.</summary>
        public MimeMessage ToMime()
        {
            MimeMessage mime = new MimeMessage();
            if (From != null) mime.From.Add(From.ToMailbox());
            if (Sender != null && (From == null || Sender.Address != From.Address)) mime.Sender = Sender.ToMailbox();
            AddAll(mime.To, To);
            AddAll(mime.Cc, CC);
            AddAll(mime.Bcc, Bcc);
            mime.Subject = Subject ?? string.Empty;
            if (Date != DateTime.MinValue) mime.Date = new DateTimeOffset(Date);
            foreach (KeyValuePair<string, string> h in Headers)
            {
                if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase) || h.Key.Equals("MIME-Version", StringComparison.OrdinalIgnoreCase))
                    continue;
                if (!mime.Headers.Contains(h.Key))
                    mime.Headers.Add(h.Key, h.Value ?? string.Empty);
            }
            if (IsDraft) mime.Headers.Add("X-Unsent", "1");

            BodyBuilder builder = new BodyBuilder();
            string html = htmlBody;
            if (string.IsNullOrEmpty(html) && IsBodyHtml && !string.IsNullOrEmpty(Body)) html = Body;
            foreach (AlternateView view in AlternateViews)
            {
                if (view.ContentType.MediaType == "text/html" && string.IsNullOrEmpty(html)) html = view.Content;
                foreach (LinkedResource res in view.LinkedResources)
                {
                    MimeEntity linked = builder.LinkedResources.Add(res.ContentId, res.Data, MimeKit.ContentType.Parse(res.ContentType.MediaType));
                    linked.ContentId = res.ContentId;
                }
            }
            if (!string.IsNullOrEmpty(Body) && !(IsBodyHtml && string.IsNullOrEmpty(htmlBody))) builder.TextBody = Body;
            if (!string.IsNullOrEmpty(html)) builder.HtmlBody = html;
            foreach (Attachment a in Attachments)
                builder.Attachments.Add(a.Name ?? "attachment", a.Data, MimeKit.ContentType.Parse(a.ContentType.MediaType));
            mime.Body = builder.ToMessageBody();
            return mime;
        }

        static MailAddressCollection Collect(InternetAddressList list)
        {
            MailAddressCollection result = new MailAddressCollection();
            foreach (MailboxAddress m in list.Mailboxes)
                result.Add(new MailAddress(m.Address, m.Name));
            return result;
        }

        public static MailMessage FromMime(MimeMessage mime)
        {
            MailMessage mail = new MailMessage();
            MailboxAddress from = mime.From.Mailboxes.FirstOrDefault();
            if (from != null) mail.From = new MailAddress(from.Address, from.Name);
            mail.Sender = mime.Sender != null ? new MailAddress(mime.Sender.Address, mime.Sender.Name) : mail.From;
            mail.To = Collect(mime.To);
            mail.CC = Collect(mime.Cc);
            mail.Bcc = Collect(mime.Bcc);
            mail.Subject = mime.Subject ?? string.Empty;
            if (mime.Headers.Contains(HeaderId.Date)) mail.Date = mime.Date.LocalDateTime;
            foreach (Header h in mime.Headers)
                mail.Headers.Add(h.Field, h.Value);
            mail.IsDraft = mime.Headers.Contains("X-Unsent");
            mail.Body = mime.TextBody ?? string.Empty;
            if (mime.HtmlBody != null) mail.HtmlBody = mime.HtmlBody;
            AlternateView related = null;
            foreach (MimeEntity part in mime.BodyParts)
            {
                MimePart mp = part as MimePart;
                if (mp == null || mp.Content == null || mp is TextPart && !mp.IsAttachment) continue;
                MemoryStream data = new MemoryStream();
                mp.Content.DecodeTo(data);
                data.Position = 0;
                if (mp.IsAttachment || string.IsNullOrEmpty(mp.ContentId))
                    mail.Attachments.Add(new Attachment(data.ToArray(), mp.FileName ?? "attachment"));
                else
                {
                    if (related == null)
                    {
                        related = AlternateView.CreateAlternateViewFromString(mail.HtmlBody, new ContentType("text/html"));
                        mail.AlternateViews.Add(related);
                    }
                    LinkedResource res = new LinkedResource(data, mp.ContentType.MimeType);
                    res.ContentId = mp.ContentId;
                    related.LinkedResources.Add(res);
                }
            }
            return mail;
        }

        public void Save(string path)
        {
            ToMime().WriteTo(path);
        }
    }
}

namespace Aspose.Email.Mime
{
    public enum TransferEncoding { Unknown, SevenBit, EightBit, QuotedPrintable, Base64 }

    public class ContentType
    {
        public string MediaType { get; set; }
        public string CharSet { get; set; }

        public ContentType() : this("text/plain") { }

        public ContentType(string mediaType)
        {
            MediaType = mediaType;
        }
    }
}
