using System.Windows.Forms;

namespace Scalper
{
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
            VersionLabel.Text = "Версия " + typeof(AboutForm).Assembly.GetName().Version.ToString(3);
        }
    }
}
