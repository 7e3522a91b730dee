using System.Windows.Forms;

namespace OstFileExporter
{
    public partial class MainFormNSF : Form
    {
       
    }
}
