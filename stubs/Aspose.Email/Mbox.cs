// Stand-in for the paid Aspose.Email library's mbox writer (not to be had here): writes each
// message, as MimeKit serialises it, in the mboxrd format.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Email.Storage.Mbox
{
    public abstract class MboxStorageWriter : IDisposable
    {
        readonly Stream stream;

        protected MboxStorageWriter(string path, bool append)
        {
            stream = new FileStream(path, append ? FileMode.Append : FileMode.Create, FileAccess.Write);
        }

        protected abstract string Quote(string line);

        public void WriteMessage(MailMessage message)
        {
            MemoryStream mime = new MemoryStream();
            message.ToMime().WriteTo(mime);
            string sender = message.From != null && message.From.Address != string.Empty ? message.From.Address : "MAILER-DAEMON";
            DateTime date = message.Date == DateTime.MinValue ? DateTime.Now : message.Date;
            StringBuilder text = new StringBuilder();
            text.Append("From ").Append(sender).Append(' ')
                .Append(date.ToUniversalTime().ToString("ddd MMM dd HH:mm:ss yyyy", CultureInfo.InvariantCulture)).Append('\n');
            foreach (string line in Encoding.UTF8.GetString(mime.ToArray()).Replace("\r\n", "\n").Split('\n'))
                text.Append(Quote(line)).Append('\n');
            text.Append('\n');
            byte[] bytes = Encoding.UTF8.GetBytes(text.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }

    /// <summary>mboxrd: a line that starts with any number of '>' and then "From " gets one more '>'.</summary>
    public class MboxrdStorageWriter : MboxStorageWriter
    {
        static readonly Regex fromLine = new Regex("^>*From ");

        public MboxrdStorageWriter(string path, bool append) : base(path, append) { }

        protected override string Quote(string line)
        {
            return fromLine.IsMatch(line) ? ">" + line : line;
        }
    }
}
