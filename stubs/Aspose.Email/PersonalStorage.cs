// Stand-in for the paid Aspose.Email library's Outlook store (PST/OST), which no served package
// reads or writes. It keeps a store in a plain file of its own instead:
//
//   <folder name="Mailbox" class="">                  the root folder
//     <folder name="Inbox" class="IPF.Note">           display name and container class
//       <item class="IPM.Note">                        message class
//         <mime><![CDATA[From: a@x.com ...]]></mime>   mail: the MIME text
//       </item>
//       <item class="IPM.Contact">                     anything else: named MAPI fields
//         <field name="NameInfo.DisplayName">Ann Lee</field>
//       </item>
//       <folder name="Projects" class="IPF.Note" />    subfolders nest
//     </folder>
//   </folder>
//
// Field names are the property paths of MapiContact, MapiCalendar, MapiTask, MapiNote and
// MapiJournal; dates are written as yyyy-MM-ddTHH:mm:ss.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Aspose.Email.Mapi;
using MimeKit;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion { Unicode, Ansi }

    public enum StandardIpmFolder { Inbox, SentItems, Outbox, DeletedItems, Contacts, Appointments, Tasks, Notes, Journal }

    public class MessageInfo
    {
        public string MessageClass { get; internal set; }
        public string EntryIdString { get; internal set; }
        public string Subject { get; internal set; }
        public string DisplayTo { get; internal set; }
    }

    public class MessageInfoCollection : List<MessageInfo>
    {
    }

    public class FolderInfoCollection : List<FolderInfo>
    {
    }

    public class FolderInfo
    {
        readonly PersonalStorage store;
        readonly FolderInfo parent;
        internal readonly FolderInfoCollection subFolders = new FolderInfoCollection();
        internal readonly List<MessageInfo> items = new List<MessageInfo>();

        public string DisplayName { get; private set; }
        public string ContainerClass { get; private set; }
        public int ContentCount { get { return items.Count; } }

        internal FolderInfo(PersonalStorage store, FolderInfo parent, string name, string containerClass)
        {
            this.store = store;
            this.parent = parent;
            DisplayName = name ?? string.Empty;
            ContainerClass = containerClass ?? string.Empty;
        }

        /// <summary>"\Root\Inbox\Projects": the display names from the root down.</summary>
        public string RetrieveFullPath()
        {
            return parent == null ? "\\" + DisplayName : parent.RetrieveFullPath().TrimEnd('\\') + "\\" + DisplayName;
        }

        public FolderInfoCollection GetSubFolders()
        {
            FolderInfoCollection copy = new FolderInfoCollection();
            copy.AddRange(subFolders);
            return copy;
        }

        public FolderInfo GetSubFolder(string name)
        {
            return subFolders.FirstOrDefault(f => string.Equals(f.DisplayName, name, StringComparison.OrdinalIgnoreCase));
        }

        public FolderInfo AddSubFolder(string name)
        {
            return AddSubFolder(name, "IPF.Note");
        }

        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            FolderInfo folder = new FolderInfo(store, this, name, containerClass);
            subFolders.Add(folder);
            store.dirty = true;
            return folder;
        }

        public MessageInfoCollection GetContents(int startIndex, int count)
        {
            MessageInfoCollection page = new MessageInfoCollection();
            page.AddRange(items.Skip(startIndex).Take(count));
            return page;
        }

        public MessageInfoCollection GetContents(bool all)
        {
            return GetContents(0, items.Count);
        }

        public void AddMessage(MapiMessage message)
        {
            items.Add(store.Register(message));
            store.dirty = true;
        }

        public void AddMapiMessageItem(IMapiMessageItem item)
        {
            AddMessage(MapiMessage.FromItem(item));
        }
    }

    public class PersonalStorage : IDisposable
    {
        readonly string path;
        readonly Dictionary<string, MapiMessage> messages = new Dictionary<string, MapiMessage>();
        internal bool dirty;

        public FolderInfo RootFolder { get; private set; }

        PersonalStorage(string path)
        {
            this.path = path;
        }

        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            // The version argument is ignored; this stub always writes its own XML file, while
            // Aspose writes a PST in the chosen format.
            PersonalStorage store = new PersonalStorage(path);
            store.RootFolder = new FolderInfo(store, null, string.Empty, string.Empty);
            store.dirty = true;
            store.Save();
            return store;
        }

        public static PersonalStorage FromFile(string path)
        {
            PersonalStorage store = new PersonalStorage(path);
            XElement root = XDocument.Load(path).Root;
            store.RootFolder = new FolderInfo(store, null, (string)root.Attribute("name"), (string)root.Attribute("class"));
            store.Load(root, store.RootFolder);
            return store;
        }

        void Load(XElement element, FolderInfo folder)
        {
            foreach (XElement child in element.Elements())
            {
                if (child.Name == "folder")
                {
                    FolderInfo sub = new FolderInfo(this, folder, (string)child.Attribute("name"), (string)child.Attribute("class"));
                    folder.subFolders.Add(sub);
                    Load(child, sub);
                }
                else if (child.Name == "item")
                {
                    MapiMessage message = new MapiMessage();
                    message.MessageClass = (string)child.Attribute("class") ?? "IPM.Note";
                    XElement mime = child.Element("mime");
                    if (mime != null) message.MimeText = mime.Value.TrimStart();
                    foreach (XElement field in child.Elements("field"))
                        message.Fields[(string)field.Attribute("name")] = field.Value;
                    folder.items.Add(Register(message));
                }
            }
        }

        internal MessageInfo Register(MapiMessage message)
        {
            MessageInfo info = new MessageInfo();
            // Entry ids are a running count in eight hex digits ("00000001" for the first
            // message), unlike the ids that Aspose reads from the store.
            info.EntryIdString = (messages.Count + 1).ToString("X8");
            info.MessageClass = message.MessageClass;
            info.Subject = message.Subject;
            if (message.MimeText != null)
            {
                MimeMessage mime = MimeMessage.Load(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(message.MimeText)));
                info.DisplayTo = string.Join("; ", mime.To.Mailboxes.Select(m => string.IsNullOrEmpty(m.Name) ? m.Address : m.Name));
            }
            else if (message.MessageClass == "IPM.Contact")
            {
                string name;
                message.Fields.TryGetValue("NameInfo.DisplayName", out name);
                info.Subject = name;
            }
            messages[info.EntryIdString] = message;
            return info;
        }

        public MapiMessage ExtractMessage(MessageInfo info)
        {
            return ExtractMessage(info.EntryIdString);
        }

        public MapiMessage ExtractMessage(string entryId)
        {
            return messages[entryId];
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folderType)
        {
            string containerClass = "IPF.Note";
            switch (folderType)
            {
                case StandardIpmFolder.Contacts: containerClass = "IPF.Contact"; break;
                case StandardIpmFolder.Appointments: containerClass = "IPF.Appointment"; break;
                case StandardIpmFolder.Tasks: containerClass = "IPF.Task"; break;
                case StandardIpmFolder.Notes: containerClass = "IPF.StickyNote"; break;
                case StandardIpmFolder.Journal: containerClass = "IPF.Journal"; break;
            }
            return RootFolder.GetSubFolder(name) ?? RootFolder.AddSubFolder(name, containerClass);
        }

        XElement ToXml(FolderInfo folder)
        {
            XElement element = new XElement("folder", new XAttribute("name", folder.DisplayName), new XAttribute("class", folder.ContainerClass));
            foreach (MessageInfo info in folder.items)
            {
                MapiMessage message = messages[info.EntryIdString];
                XElement item = new XElement("item", new XAttribute("class", message.MessageClass));
                if (message.MimeText != null)
                    item.Add(new XElement("mime", message.MimeText.Contains("]]>") ? (XNode)new XText(message.MimeText) : new XCData(message.MimeText)));
                foreach (KeyValuePair<string, string> field in message.Fields)
                    item.Add(new XElement("field", new XAttribute("name", field.Key), field.Value));
                element.Add(item);
            }
            foreach (FolderInfo sub in folder.subFolders)
                element.Add(ToXml(sub));
            return element;
        }

        void Save()
        {
            new XDocument(ToXml(RootFolder)).Save(path);
            dirty = false;
        }

        /// <summary>Writes the file when anything was added.</summary>
        public void Dispose()
        {
            if (dirty)
                Save();
        }
    }
}
