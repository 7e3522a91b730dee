// Stand-in for Domino, the COM API of the Notes client (a host program that cannot be had here).
// It lets the program's own code run over a plain database file of its own:
//
//   <database>
//     <view name="($Inbox)">                           a view or folder, its documents in order
//       <document>
//         <item name="Form"><text>Memo</text></item>   text: one <text> per value
//         <item name="PostedDate"><datetime>2024-03-05T10:30:00</datetime></item>
//         <item name="Body"><richtext><par><run><font size="10pt" bold="true" />Hi</run></par></richtext></item>
//         <item name="Body"><mime><![CDATA[Content-Type: text/html ...]]></mime></item>
//         <item name="$FILE"><file name="report.txt">base64 bytes</file></item>
//       </document>
//     </view>
//   </database>
//
// Rich text is DXL markup (par, run with font, table/tablerow/tablecell, gif/jpeg/png as base64).
// A date-time item with several values (a repeating appointment) holds several <datetime>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Domino
{
    public enum IT_TYPE { TEXT = 1280, NUMBERS = 768, DATETIMES = 1024, RICHTEXT = 1, MIME_PART = 25, ATTACHMENT = 1084 }

    public class NotesSession
    {
        public bool ConvertMime { get; set; } = true;

        public void Initialize(string password)
        {
        }

        /// <summary>Opens the database file; with createOnFail a missing file starts empty.</summary>
        public NotesDatabase GetDatabase(string server, string path, bool createOnFail)
        {
            if (!File.Exists(path) && !createOnFail)
                throw new FileNotFoundException("No database at " + path, path);
            return new NotesDatabase(this, path);
        }

        public NotesStream CreateStream()
        {
            return new NotesStream();
        }

        public NotesDXLExporter CreateDXLExporter()
        {
            return new NotesDXLExporter();
        }
    }

    public class NotesDatabase
    {
        readonly string path;
        internal readonly NotesSession session;
        readonly List<NotesView> views = new List<NotesView>();

        internal NotesDatabase(NotesSession session, string path)
        {
            this.session = session;
            this.path = path;
            if (!File.Exists(path)) return;
            foreach (XElement view in XDocument.Load(path).Root.Elements("view"))
            {
                NotesView v = GetOrAddView((string)view.Attribute("name"));
                foreach (XElement doc in view.Elements("document"))
                    v.documents.Add(new NotesDocument(this, doc));
            }
        }

        /// <summary>Every view and folder, as the COM API hands them: an object array.</summary>
        public object Views { get { return views.Cast<object>().ToArray(); } }

        public NotesView GetView(string name)
        {
            return views.FirstOrDefault(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        NotesView GetOrAddView(string name)
        {
            NotesView view = GetView(name);
            if (view == null)
                views.Add(view = new NotesView(name));
            return view;
        }

        public NotesDocument CreateDocument()
        {
            return new NotesDocument(this, new XElement("document"));
        }

        internal void FileDocument(NotesDocument doc, string folderName)
        {
            NotesView view = GetOrAddView(folderName);
            if (!view.documents.Contains(doc))
                view.documents.Add(doc);
            Save();
        }

        internal void Save()
        {
            new XDocument(new XElement("database", views.Select(v =>
                new XElement("view", new XAttribute("name", v.Name), v.documents.Select(d => d.element))))).Save(path);
        }
    }

    public class NotesView
    {
        internal readonly List<NotesDocument> documents = new List<NotesDocument>();

        public string Name { get; private set; }

        internal NotesView(string name)
        {
            Name = name;
        }

        public NotesViewNavigator CreateViewNav()
        {
            return new NotesViewNavigator(this);
        }

        public NotesViewNavigator CreateViewNav(int cacheSize)
        {
            return new NotesViewNavigator(this);
        }
    }

    public class NotesViewNavigator
    {
        readonly NotesView view;

        internal NotesViewNavigator(NotesView view)
        {
            this.view = view;
        }

        NotesViewEntry At(int index)
        {
            return index < view.documents.Count ? new NotesViewEntry(view.documents[index], index) : null;
        }

        public NotesViewEntry GetFirstDocument()
        {
            return At(0);
        }

        public NotesViewEntry GetNextDocument(NotesViewEntry entry)
        {
            return At(entry.index + 1);
        }
    }

    public class NotesViewEntry
    {
        internal readonly int index;

        public NotesDocument Document { get; private set; }

        internal NotesViewEntry(NotesDocument document, int index)
        {
            Document = document;
            this.index = index;
        }
    }

    public class NotesStream
    {
        internal string text = string.Empty;

        public void WriteText(string text)
        {
            this.text += text;
        }
    }

    public class NotesDXLExporter
    {
        public bool ConvertNotesbitmapsToGIF { get; set; }

        /// <summary>The document as DXL: one &lt;item name='...'&gt; per item, rich text inside.</summary>
        public string Export(NotesDocument doc)
        {
            XElement dxl = new XElement("document");
            foreach (NotesItem item in doc.items)
            {
                XElement copy = new XElement(item.element);
                if (item.type == IT_TYPE.DATETIMES)
                    foreach (XElement dt in copy.Elements("datetime"))
                        dt.Value = DateTime.Parse(dt.Value, CultureInfo.InvariantCulture).ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
                dxl.Add(copy);
            }
            return "<?xml version='1.0' encoding='utf-8'?>\n<!DOCTYPE document SYSTEM 'xmlschemas/domino_9_0_1.dtd'>\n"
                + dxl.ToString(SaveOptions.DisableFormatting).Replace("<document>", "<document xmlns='http://www.lotus.com/dxl'>");
        }
    }
}
