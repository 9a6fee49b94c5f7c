using System.Windows.Forms;

namespace solvaRia
{
    public partial class cm_frmConfigSHTx : Form
    {
        private cm_SHTx sensor;

        public cm_frmConfigSHTx(cm_SHTx sensor)
        {
            InitializeComponent();
            this.sensor = sensor;
        }
    }
}
