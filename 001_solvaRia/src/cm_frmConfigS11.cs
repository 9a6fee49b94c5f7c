using System.Windows.Forms;

namespace solvaRia
{
    public partial class cm_frmConfigS11 : Form
    {
        private cm_S11 sensor;

        public cm_frmConfigS11(cm_S11 sensor)
        {
            InitializeComponent();
            this.sensor = sensor;
        }
    }
}
