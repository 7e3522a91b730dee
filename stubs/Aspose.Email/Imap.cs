// Stand-in for the paid Aspose.Email library's IMAP client (not to be had here): hands every call
// on to MailKit's ImapClient.
using System;
using System.Collections.Generic;
using MailKit;
using MailKit.Security;

namespace Aspose.Email.Imap
{
    public enum SecurityOptions { Auto, SSLImplicit }

    public class ImapFolderInfo
    {
        public string Name { get; internal set; }
    }

    public class ImapClient : IDisposable
    {
        readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();

        /// <summary>Connects and logs in: TLS from the start (SSLImplicit), or plain and upgraded
        /// with STARTTLS when the server offers it (Auto).</summary>
        public ImapClient(string host, int port, string username, string password, SecurityOptions securityOptions)
        {
            client.Connect(host, port, securityOptions == SecurityOptions.SSLImplicit ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTlsWhenAvailable);
            client.Authenticate(username, password);
        }

        public List<ImapFolderInfo> ListFolders()
        {
            List<ImapFolderInfo> list = new List<ImapFolderInfo>();
            foreach (IMailFolder folder in client.GetFolders(client.PersonalNamespaces[0]))
                list.Add(new ImapFolderInfo { Name = folder.FullName });
            return list;
        }

        public bool ExistFolder(string name)
        {
            return ListFolders().Exists(f => f.Name == name);
        }

        public void CreateFolder(string name)
        {
            client.GetFolder(client.PersonalNamespaces[0]).Create(name, true);
        }

        public void AppendMessage(string folderName, MailMessage message)
        {
            client.GetFolder(folderName).Append(message.ToMime());
        }

        public void Dispose()
        {
            if (client.IsConnected)
                client.Disconnect(true);
            client.Dispose();
        }
    }
}
