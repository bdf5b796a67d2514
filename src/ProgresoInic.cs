/*
 * Small topmost window with a marquee bar and a preparing-data message, without a control box.
 */
using System.Windows.Forms;

namespace OliviaAddIn
{
    public partial class ProgresoInic : Form
    {
        public ProgresoInic()
        {
            InitializeComponent();
        }       
       
    }
}
