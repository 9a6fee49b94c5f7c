using System.Windows.Forms;

namespace solvaRia
{
    public partial class cm_frmAQ500Config : Form
    {
        private cmAQ500 sensor;

        public cm_frmAQ500Config(cmAQ500 sensor)
        {
            InitializeComponent();
            this.sensor = sensor;
        }
    }
}
