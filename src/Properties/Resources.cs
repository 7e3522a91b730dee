namespace OstFileExporter.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>The pictures that the grid and the preview show (blank placeholders).</summary>
    internal static class Resources
    {
        static ResourceManager resourceMan;

        static ResourceManager ResourceManager
        {
            get
            {
                // Created on first use and kept, so every picture is read through the same
                // manager.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("OstFileExporter.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        static Bitmap Get(string name)
        {
            // A name missing from the resources gives null here; an entry that is not a bitmap
            // throws InvalidCastException.
            return (Bitmap)ResourceManager.GetObject(name);
        }

        internal static Bitmap attR { get { return Get("attR"); } }
        internal static Bitmap blank { get { return Get("blank"); } }
        internal static Bitmap calendars { get { return Get("calendars"); } }
        internal static Bitmap contacts { get { return Get("contacts"); } }
        internal static Bitmap doc { get { return Get("doc"); } }
        internal static Bitmap eml { get { return Get("eml"); } }
        internal static Bitmap pdf { get { return Get("pdf"); } }
        internal static Bitmap png { get { return Get("png"); } }
        internal static Bitmap ppt { get { return Get("ppt"); } }
        internal static Bitmap txt { get { return Get("txt"); } }
        internal static Bitmap xls { get { return Get("xls"); } }
        internal static Bitmap zip { get { return Get("zip"); } }
    }
}
