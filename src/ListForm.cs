/*
 * Modal pick list. The constructor fills the list box, sets the title and single or multiple
 * selection, and calls ShowDialog, so construction blocks until the form closes. The caller then
 * reads nelem, elem_id and elem_str.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OliviaAddIn
{
    public partial class ListForm : Form
    {
        private bool selec = false;

        public int nelem = 0;
        public string[] elem_str = null;
        public int[] elem_id = null;

        public ListForm(string[] elems, string title, bool multiselec)
        {

            InitializeComponent();

            listBox.Items.Clear();
            listBox.Items.AddRange(elems);
            selec = false;
            this.Text = title;
            if (multiselec)
                listBox.SelectionMode = SelectionMode.MultiExtended;
            else
                listBox.SelectionMode = SelectionMode.One;

            ShowDialog();
        }

        private void ListForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing without a confirmed choice clears all three results.
            if (!selec)
            {
                nelem = 0;
                elem_str = null;
                elem_id = null;
            }
        }

        private void listBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            selec_item();
        }

        private void bt_aceptar_Click(object sender, EventArgs e)
        {
            selec_item();
        }

        private void selec_item()
        {
            ListBox.SelectedIndexCollection selecs = listBox.SelectedIndices;
            nelem = selecs.Count;
            // With nothing selected the click is ignored and the form stays open.
            if (nelem > 0)
            {
                selec = true;
                elem_id = new int[nelem];
                int i;
                for (i = 0; i < nelem; i++)
                    elem_id[i] = selecs[i];

                // Indices and items come from the same selection, so elem_id[i] and elem_str[i]
                // describe the same row.
                ListBox.SelectedObjectCollection items = listBox.SelectedItems;
                elem_str = new string[nelem];
                for (i = 0; i < nelem; i++)
                {
                    elem_str[i] = (string)items[i];
                }
                Close();
            }
        }
    }
}
