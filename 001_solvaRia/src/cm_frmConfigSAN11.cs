using System.Windows.Forms;

namespace solvaRia
{
    public partial class cm_frmConfigSAN11 : Form
    {
        private cm_SAN11 sensor;

        public cm_frmConfigSAN11(cm_SAN11 sensor)
        {
            InitializeComponent();
            this.sensor = sensor;
        }
    }
}
