// Stand-in for the paid Aspose.Email library's MAPI classes (not to be had here): a message keeps
// its MIME text (mail) or its named MAPI fields (contacts, appointments, tasks, notes, journal);
// MSG files are written by MsgKit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using MimeKit;

namespace Aspose.Email.Mapi
{
    public enum OutlookMessageFormat { Unicode, Ascii }

    public class MapiConversionOptions
    {
        public OutlookMessageFormat Format { get; set; }
        public bool PreserveEmbeddedMessageFormat { get; set; }
        public bool PreserveOriginalAddresses { get; set; }
        public bool PreserveOriginalDates { get; set; }
        public bool PreserveSignature { get; set; }
        public bool UseBodyCompression { get; set; }
    }

    public class MailConversionOptions
    {
    }

    public static class MapiPropertyTag
    {
        public const long PR_MESSAGE_SIZE = 0x0E080003;
    }

    public class MapiProperty
    {
        public long Tag { get; private set; }
        public byte[] Data { get; private set; }

        public MapiProperty(long tag, byte[] data)
        {
            Tag = tag;
            Data = data;
        }
    }

    public class MapiPropertyCollection
    {
        readonly MapiMessage owner;

        internal MapiPropertyCollection(MapiMessage owner)
        {
            this.owner = owner;
        }

        /// <summary>PR_MESSAGE_SIZE of a mail: the byte count of its MIME text, as a 32-bit integer.</summary>
        public MapiProperty this[long tag]
        {
            // Only PR_MESSAGE_SIZE of a mail is answered, from the UTF-8 byte count of its MIME
            // text; every other tag gives null in this stub, while Aspose.Email returns the
            // properties stored with the message.
            get
            {
                if (tag == MapiPropertyTag.PR_MESSAGE_SIZE && owner.MimeText != null)
                    return new MapiProperty(tag, BitConverter.GetBytes(Encoding.UTF8.GetByteCount(owner.MimeText)));
                return null;
            }
        }
    }

    /// <summary>An item that is not mail: its fields are stored by name.</summary>
    public interface IMapiMessageItem
    {
    }

    public class MapiMessage : IDisposable
    {
        public string MessageClass { get; set; }
        /// <summary>The MIME text of a mail item.</summary>
        public string MimeText { get; set; }
        /// <summary>The named fields of any other item ("NameInfo.DisplayName", "StartDate", ...).</summary>
        public Dictionary<string, string> Fields { get; private set; }
        public MapiPropertyCollection Properties { get; private set; }

        public MapiMessage()
        {
            MessageClass = "IPM.Note";
            Fields = new Dictionary<string, string>();
            Properties = new MapiPropertyCollection(this);
        }

        MimeMessage Mime()
        {
            return MimeText == null ? null : MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(MimeText)));
        }

        public string Subject
        {
            get
            {
                string subject;
                if (Fields.TryGetValue("Subject", out subject)) return subject;
                MimeMessage mime = Mime();
                return mime == null ? null : mime.Subject;
            }
        }

        public string SenderName
        {
            get
            {
                string name;
                if (Fields.TryGetValue("SenderName", out name)) return name;
                MimeMessage mime = Mime();
                MailboxAddress from = mime == null ? null : mime.From.Mailboxes.FirstOrDefaultMailbox();
                return from == null || string.IsNullOrEmpty(from.Name) ? null : from.Name;
            }
        }

        public string SenderEmailAddress
        {
            get
            {
                MimeMessage mime = Mime();
                MailboxAddress from = mime == null ? null : mime.From.Mailboxes.FirstOrDefaultMailbox();
                return from == null ? null : from.Address;
            }
        }

        public DateTime DeliveryTime
        {
            get
            {
                string value;
                if (Fields.TryGetValue("DeliveryTime", out value)) return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                MimeMessage mime = Mime();
                return mime == null ? DateTime.MinValue : mime.Date.LocalDateTime;
            }
        }

        /// <summary>
        /// The options are ignored in this stub, unlike Aspose.Email, which applies them, such as
        /// the Unicode or ASCII format.
        /// </summary>
        public static MapiMessage FromMailMessage(MailMessage mail, MapiConversionOptions options)
        {
            MapiMessage message = new MapiMessage();
            MemoryStream ms = new MemoryStream();
            mail.ToMime().WriteTo(ms);
            message.MimeText = Encoding.UTF8.GetString(ms.ToArray());
            return message;
        }

        /// <summary>
        /// The options are ignored in this stub, unlike Aspose.Email, which applies them.
        /// </summary>
        public MailMessage ToMailMessage(MailConversionOptions options)
        {
            MimeMessage mime = Mime();
            if (mime != null) return MailMessage.FromMime(mime);
            MailMessage mail = new MailMessage();
            mail.Subject = Subject ?? string.Empty;
            string body;
            if (Fields.TryGetValue("Body", out body)) mail.Body = body;
            return mail;
        }

        /// <summary>The item that the message class names, or null for mail.</summary>
        public IMapiMessageItem ToMapiMessageItem()
        {
            IMapiMessageItem item = MapiItemFields.Create(MessageClass);
            if (item != null)
                MapiItemFields.Read(item, string.Empty, Fields);
            return item;
        }

        internal static MapiMessage FromItem(IMapiMessageItem item)
        {
            MapiMessage message = new MapiMessage();
            message.MessageClass = MapiItemFields.ClassOf(item);
            MapiItemFields.Write(item, string.Empty, message.Fields);
            return message;
        }

        public void Save(string path, SaveOptions options)
        {
            MimeMessage mime = Mime() ?? ToMailMessage(null).ToMime();
            if (options.Emlx)
            {
                // EMLX: the message's byte count on the first line, the message, then a property list.
                MemoryStream data = new MemoryStream();
                mime.WriteTo(data);
                using (FileStream file = File.Create(path))
                {
                    byte[] head = Encoding.ASCII.GetBytes(data.Length + "\n");
                    file.Write(head, 0, head.Length);
                    data.WriteTo(file);
                    byte[] plist = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\">\n<dict>\n\t<key>flags</key>\n\t<integer>0</integer>\n</dict>\n</plist>\n");
                    file.Write(plist, 0, plist.Length);
                }
                return;
            }
            if (!options.Msg)
            {
                mime.WriteTo(path);
                return;
            }
            string eml = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".eml");
            mime.WriteTo(eml);
            try
            {
                MsgKit.Converter.ConvertEmlToMsg(eml, path);
            }
            finally
            {
                File.Delete(eml);
            }
        }

        /// <summary>
        /// Does nothing in this stub, while Aspose.Email's MapiMessage releases the resources the
        /// message holds.
        /// </summary>
        public void Dispose()
        {
        }
    }

    static class MailboxExtensions
    {
        public static MailboxAddress FirstOrDefaultMailbox(this IEnumerable<MailboxAddress> list)
        {
            foreach (MailboxAddress m in list) return m;
            return null;
        }
    }

    /// <summary>Maps an item's public properties to named fields and back.</summary>
    static class MapiItemFields
    {
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>
        {
            { "IPM.Contact", typeof(MapiContact) },
            { "IPM.Appointment", typeof(MapiCalendar) },
            { "IPM.Task", typeof(MapiTask) },
            { "IPM.StickyNote", typeof(MapiNote) },
            { "IPM.Activity", typeof(MapiJournal) },
        };

        public static IMapiMessageItem Create(string messageClass)
        {
            Type type;
            return classes.TryGetValue(messageClass ?? string.Empty, out type) ? (IMapiMessageItem)Activator.CreateInstance(type) : null;
        }

        public static string ClassOf(IMapiMessageItem item)
        {
            foreach (KeyValuePair<string, Type> c in classes)
                if (c.Value == item.GetType()) return c.Key;
            return "IPM.Note";
        }

        static bool IsNested(Type type)
        {
            return type.Namespace == typeof(MapiContact).Namespace && type.IsClass;
        }

        public static void Write(object obj, string prefix, Dictionary<string, string> fields)
        {
            foreach (PropertyInfo p in obj.GetType().GetProperties())
            {
                object value = p.GetValue(obj, null);
                if (value == null) continue;
                string name = prefix + p.Name;
                if (IsNested(p.PropertyType)) Write(value, name + ".", fields);
                else if (value is DateTime)
                {
                    if ((DateTime)value != DateTime.MinValue) fields[name] = ((DateTime)value).ToString("s", CultureInfo.InvariantCulture);
                }
                else if (value is string[]) fields[name] = string.Join(";", (string[])value);
                else fields[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        public static void Read(object obj, string prefix, Dictionary<string, string> fields)
        {
            foreach (PropertyInfo p in obj.GetType().GetProperties())
            {
                string name = prefix + p.Name;
                if (IsNested(p.PropertyType))
                {
                    Read(p.GetValue(obj, null), name + ".", fields);
                    continue;
                }
                string text;
                if (!p.CanWrite || !fields.TryGetValue(name, out text)) continue;
                object value;
                if (p.PropertyType == typeof(string)) value = text;
                else if (p.PropertyType == typeof(string[])) value = text.Split(';');
                else if (p.PropertyType == typeof(DateTime)) value = DateTime.Parse(text, CultureInfo.InvariantCulture);
                else if (p.PropertyType.IsEnum) value = Enum.Parse(p.PropertyType, text);
                else value = Convert.ChangeType(text, p.PropertyType, CultureInfo.InvariantCulture);
                p.SetValue(obj, value, null);
            }
        }
    }
}
