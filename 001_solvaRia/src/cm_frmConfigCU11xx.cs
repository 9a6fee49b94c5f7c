using System.Windows.Forms;

namespace solvaRia
{
    public partial class cm_frmConfigCU11xx : Form
    {
        private cm_CU11xx sensor;

        public cm_frmConfigCU11xx(cm_CU11xx sensor)
        {
            InitializeComponent();
            this.sensor = sensor;
        }
    }
}
