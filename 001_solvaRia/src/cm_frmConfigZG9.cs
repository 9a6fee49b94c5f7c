using System.Windows.Forms;

namespace solvaRia
{
    public partial class cm_frmConfigZG9 : Form
    {
        private cm_ZG09 sensor;

        public cm_frmConfigZG9(cm_ZG09 sensor)
        {
            InitializeComponent();
            this.sensor = sensor;
        }
    }
}
