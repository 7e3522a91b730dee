// Stand-in for Domino, the COM API of the Notes client: a document and its items, read from the
// plain database file that NotesDatabase.cs describes. MIME bodies are parsed by MimeKit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using MimeKit;
using System.Net;
using System.Text.RegularExpressions;

namespace Domino
{
    public class NotesDocument
    {
        readonly NotesDatabase db;
        internal readonly XElement element;

        internal NotesDocument(NotesDatabase db, XElement element)
        {
            this.db = db;
            this.element = element;
        }

        internal IEnumerable<NotesItem> items { get { return element.Elements("item").Select(NotesItem.For); } }

        /// <summary>Every item, as the COM API hands them: an object array of NotesItem.</summary>
        public object Items { get { return items.Cast<object>().ToArray(); } }

        /// <summary>The first item of that name (case ignored), or null.</summary>
        public NotesItem GetFirstItem(string name)
        {
            return items.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public NotesMIMEEntity GetMIMEEntity(string name)
        {
            NotesItem item = GetFirstItem(name);
            if (item == null || item.type != IT_TYPE.MIME_PART) return null;
            return new NotesMIMEEntity(MimeEntity.Load(new MemoryStream(Encoding.UTF8.GetBytes(item.element.Element("mime").Value.TrimStart()))), null);
        }

        /// <summary>Replaces the item: text, a date-time, or several text values.</summary>
        public NotesItem ReplaceItemValue(string name, object value)
        {
            element.Elements("item").Where(i => string.Equals((string)i.Attribute("name"), name, StringComparison.OrdinalIgnoreCase)).Remove();
            XElement item = new XElement("item", new XAttribute("name", name));
            if (value is DateTime)
                item.Add(new XElement("datetime", ((DateTime)value).ToString("s", CultureInfo.InvariantCulture)));
            else if (value is Array)
                foreach (object v in (Array)value) item.Add(new XElement("text", v));
            else
                item.Add(new XElement("text", value ?? string.Empty));
            element.Add(item);
            return NotesItem.For(item);
        }

        public NotesRichTextItem CreateRichTextItem(string name)
        {
            XElement item = new XElement("item", new XAttribute("name", name), new XElement("richtext"));
            element.Add(item);
            return new NotesRichTextItem(item);
        }

        public NotesMIMEEntity CreateMIMEEntity(string name)
        {
            XElement item = new XElement("item", new XAttribute("name", name), new XElement("mime"));
            element.Add(item);
            return new NotesMIMEEntity(item);
        }

        /// <summary>
        /// Both arguments are ignored, and the whole database file is written, not just this
        /// document.
        /// </summary>
        public bool Save(bool force, bool makeResponse)
        {
            db.Save();
            return true;
        }

        /// <summary>
        /// createOnFail is ignored in this stub, while Domino creates a missing folder only when it
        /// is true.
        /// </summary>
        public void PutInFolder(string folderName, bool createOnFail)
        {
            db.FileDocument(this, folderName);
        }

        /// <summary>The attached file of that name, wherever it sits in the document, or null.</summary>
        public NotesEmbeddedObject GetAttachment(string name)
        {
            XElement file = element.Descendants("file").FirstOrDefault(f => (string)f.Attribute("name") == name);
            return file == null ? null : new NotesEmbeddedObject(file);
        }
    }

    public class NotesItem
    {
        internal readonly XElement element;

        internal NotesItem(XElement element)
        {
            this.element = element;
            XElement first = element.Elements().FirstOrDefault();
            switch (first == null ? "text" : first.Name.LocalName)
            {
                case "datetime": type = IT_TYPE.DATETIMES; break;
                case "richtext": type = IT_TYPE.RICHTEXT; break;
                case "mime": type = IT_TYPE.MIME_PART; break;
                case "file": type = IT_TYPE.ATTACHMENT; break;
                default: type = IT_TYPE.TEXT; break;
            }
        }

        internal static NotesItem For(XElement element)
        {
            NotesItem item = new NotesItem(element);
            return item.type == IT_TYPE.RICHTEXT ? new NotesRichTextItem(element) : item;
        }

        public string Name { get { return (string)element.Attribute("name"); } }

        public IT_TYPE type { get; private set; }

        /// <summary>The values: text, date-times, or the names of the attached files.</summary>
        public object Values
        {
            get
            {
                switch (type)
                {
                    case IT_TYPE.DATETIMES:
                        return element.Elements("datetime").Select(d => (object)DateTime.Parse(d.Value, CultureInfo.InvariantCulture)).ToArray();
                    case IT_TYPE.ATTACHMENT:
                        return element.Elements("file").Select(f => (object)(string)f.Attribute("name")).ToArray();
                    case IT_TYPE.TEXT:
                        return element.Elements("text").Select(t => (object)t.Value).ToArray();
                    default:
                        return new object[] { Text };
                }
            }
        }

        /// <summary>The values as text, joined with ";"; rich text and MIME as plain text.</summary>
        public string Text
        {
            get
            {
                switch (type)
                {
                    case IT_TYPE.RICHTEXT:
                        XElement rt = element.Element("richtext");
                        List<XElement> pars = rt.Descendants("par").ToList();
                        return pars.Count == 0 ? rt.Value : string.Join("\r\n", pars.Select(p => p.Value));
                    case IT_TYPE.MIME_PART:
                        MimeMessage mime = MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(element.Element("mime").Value.TrimStart())));
                        return mime.TextBody ?? (mime.HtmlBody == null ? string.Empty : WebUtility.HtmlDecode(Regex.Replace(mime.HtmlBody, "<[^>]*>", string.Empty)).Trim());
                    case IT_TYPE.DATETIMES:
                        return string.Join(";", ((object[])Values).Select(v => ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)));
                    default:
                        return string.Join(";", ((object[])Values).Select(v => v.ToString()));
                }
            }
        }

        public int ValueLength { get { return Encoding.UTF8.GetByteCount(Text); } }

        /// <summary>The files embedded in a rich text item.</summary>
        public object[] EmbeddedObjects
        {
            get { return element.Descendants("file").Select(f => (object)new NotesEmbeddedObject(f)).ToArray(); }
        }
    }

    public enum EMBED_TYPE { EMBED_ATTACHMENT = 1454 }

    public enum MIME_ENCODING { ENC_NONE = 1730 }

    public class NotesRichTextItem : NotesItem
    {
        internal NotesRichTextItem(XElement element) : base(element) { }

        /// <summary>Attaches the file to the document, as a $FILE item under the given name.</summary>
        public void EmbedObject(EMBED_TYPE type, string className, string source, string name)
        {
            element.Parent.Add(new XElement("item", new XAttribute("name", "$FILE"),
                new XElement("file", new XAttribute("name", name), Convert.ToBase64String(File.ReadAllBytes(source)))));
        }
    }

    public class NotesEmbeddedObject
    {
        readonly XElement file;

        internal NotesEmbeddedObject(XElement file)
        {
            this.file = file;
        }

        public string Name { get { return (string)file.Attribute("name"); } }

        public void ExtractFile(string path)
        {
            File.WriteAllBytes(path, Convert.FromBase64String(file.Value.Trim()));
        }
    }

    /// <summary>One part of a MIME body, walked as a tree.</summary>
    public class NotesMIMEEntity
    {
        readonly MimeEntity entity;
        readonly NotesMIMEEntity parent;
        readonly XElement item;

        internal NotesMIMEEntity(XElement item)
        {
            this.item = item;
            entity = new TextPart("plain");
        }

        /// <summary>Sets a new body part from the stream's text.</summary>
        public void SetContentFromText(NotesStream stream, string contentType, MIME_ENCODING encoding)
        {
            // The encoding argument is ignored; the text is always stored as UTF-8.
            TextPart part = new TextPart(MimeKit.ContentType.Parse(contentType).MediaSubtype);
            part.SetText(Encoding.UTF8, stream.text);
            MemoryStream mime = new MemoryStream();
            part.WriteTo(mime);
            item.Element("mime").Value = Encoding.UTF8.GetString(mime.ToArray());
        }

        internal NotesMIMEEntity(MimeEntity entity, NotesMIMEEntity parent)
        {
            this.entity = entity;
            this.parent = parent;
        }

        /// <summary>The top-level media type: "multipart", "text", "image", ...</summary>
        public string ContentType { get { return entity.ContentType.MediaType; } }

        public string ContentAsText
        {
            get
            {
                TextPart text = entity as TextPart;
                return text == null ? string.Empty : text.Text;
            }
        }

        public NotesMIMEEntity GetFirstChildEntity()
        {
            Multipart multipart = entity as Multipart;
            return multipart == null || multipart.Count == 0 ? null : new NotesMIMEEntity(multipart[0], this);
        }

        public NotesMIMEEntity GetNextSibling()
        {
            if (parent == null) return null;
            Multipart siblings = (Multipart)parent.entity;
            int index = siblings.IndexOf(entity);
            return index + 1 < siblings.Count ? new NotesMIMEEntity(siblings[index + 1], parent) : null;
        }

        public NotesMIMEEntity GetParentEntity()
        {
            return parent;
        }

        /// <summary>
        /// This does nothing in the stub, unlike Domino, which decodes the part's transfer
        /// encoding; ContentAsText already returns MimeKit's decoded text.
        /// </summary>
        public void DecodeContent()
        {
        }

        /// <summary>
        /// readOnly is ignored; the text is copied into the stream.
        /// </summary>
        public void GetContentAsText(NotesStream stream, bool readOnly)
        {
            stream.text = ContentAsText;
        }
    }
}
