/*
 * Configures a street-cleaning calculation held in one Limpieza object and starts sectorization or
 * planning runs. The constructor copies defaults from limp into the controls, and each button
 * stores its selection straight into limp. ejecuta copies the checked ambits and numeric values
 * back into limp, disables the window and starts EjecutaLimp. fin_proceso re-enables the window
 * later and unlocks planning after a successful sectorization.
 */
namespace OliviaAddIn
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Main window of the street-cleaning module: sets up a Limpieza and starts its runs.
    /// </summary>
    public partial class LimpiezaDlg : System.Windows.Forms.Form
    {
        public Limpieza limp = null;

        public LimpiezaDlg()
        {
            InitializeComponent();

            limp = new Limpieza();
            comboBox_tto.Items.AddRange(LimpiezaDef.tipos_tto_str);
            // The designer sets these controls to Minimum 0 and Maximum 100000, so a default
            // outside that range makes the Value setter throw.
            numericUpDown_nsec.Value = limp.n_secdef;
            numericUpDown_tconv.Value = (decimal)limp.t_conv;
            numericUpDown_tdesc.Value = (decimal)limp.t_descan;
            numericUpDown_hini.Value = (decimal)limp.h_ini;
        }

        // Ámbitos del tratamiento que existen en la capa de limpieza
        private void pon_ambitos()
        {
            checkedListBox_amb.Items.Clear();
            // With no treatment chosen, the list is left empty.
            if (limp.tipo_tto < 0)
                return;
            bool[] amb = limp.dame_amb(limp.tipo_tto);
            bool[] amb_gdb = OliviaGlob.gdb_limp.lee_amb_gdb(limp);
            for (int i = 0; i < amb.Length; i++)
            {
                // An ambit is listed only if the treatment allows it and the layer has it: for amb
                // [true,false,true] and amb_gdb [true,true,false], only index 0 is shown.
                if (amb[i] && amb_gdb[i])
                    checkedListBox_amb.Items.Add(LimpiezaDef.ambits_tra_str[i]);
            }
        }

        private void comboBox_tto_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index reads tiempos_tto and v_desplazamiento directly, so both arrays must
            // follow the order of tipos_tto_str.
            limp.tipo_tto = comboBox_tto.SelectedIndex;
            limp.t_tto = LimpiezaDef.tiempos_tto[limp.tipo_tto];
            limp.v_despl = LimpiezaDef.v_desplazamiento[limp.tipo_tto];
            pon_ambitos();
        }

        private void button_campos_Click(object sender, EventArgs e)
        {
            // Los filtros cambian al aceptar, así que se vuelven a buscar los ámbitos
            if (new LimpCampos(limp).ShowDialog() == DialogResult.OK)
                pon_ambitos();
        }

        private void button_capa_Click(object sender, EventArgs e)
        {
            // path_class is assigned even when the result is null, and the button text then falls
            // back to text_capa_limp.
            OliviaGlob.gdb_limp.path_class = FunGDB.selec_ftcls("Seleccionar capa de limpieza", this.Handle.ToInt32(), null);
            button_capa.Text = OliviaGlob.gdb_limp.path_class ?? limp.text_capa_limp;
            pon_ambitos();
        }

        private void button_zonas_Click(object sender, EventArgs e)
        {
            // Because these are out arguments, limp.text_zon and limp.geom_zonas are overwritten
            // even when ok is false; the same holds for the other selection buttons.
            bool ok = limp.selec_polig("Seleccionar zonas", this.Handle.ToInt32(), out limp.text_zon, out limp.geom_zonas);
            button_zonas.Text = ok ? limp.text_selec_zonas + ": " + limp.text_zon : limp.text_selec_zonas;
        }

        private void button_niveles_Click(object sender, EventArgs e)
        {
            bool ok = limp.selec_polig("Seleccionar niveles", this.Handle.ToInt32(), out limp.text_niv, out limp.geom_niveles);
            button_niveles.Text = ok ? limp.text_selec_nive + ": " + limp.text_niv : limp.text_selec_nive;
        }

        private void button_restr_Click(object sender, EventArgs e)
        {
            bool ok = limp.selec_polig("Seleccionar restricciones de circulación", this.Handle.ToInt32(), out limp.text_restr, out limp.geom_rest_acces);
            button_restr.Text = ok ? limp.text_selec_rest + ": " + limp.text_restr : limp.text_selec_rest;
        }

        private void button_instal_Click(object sender, EventArgs e)
        {
            string text;
            // The X and Y values go into elements 0 and 1, so coords_instala must already hold at
            // least two entries.
            bool ok = limp.selec_instal("Seleccionar instalación", this.Handle.ToInt32(), out text, out limp.coords_instala[0], out limp.coords_instala[1]);
            button_instal.Text = ok ? limp.text_selec_instal + ": " + text : limp.text_selec_instal;
        }

        private void button_secto_Click(object sender, EventArgs e)
        {
            ejecuta((int)OliviaDef.GeneralDef.ModosCalcu.SECTORIZACION);
        }

        private void button_planif_Click(object sender, EventArgs e)
        {
            ejecuta((int)OliviaDef.GeneralDef.ModosCalcu.PLANIFICACION);
        }

        /// <summary>
        /// Exports and starts the run; the window stays disabled until fin_proceso, unless the
        /// start fails.
        /// </summary>
        private void ejecuta(int modo)
        {
            // A fresh all-false array drops any earlier selection. Each checked text is mapped
            // back to its index, so the list must only contain strings from ambits_tra_str.
            limp.amb_tra_sel = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            foreach (string s in checkedListBox_amb.CheckedItems)
                limp.amb_tra_sel[Array.IndexOf(LimpiezaDef.ambits_tra_str, s)] = true;
            limp.n_secdef = (int)numericUpDown_nsec.Value;
            limp.t_conv = (double)numericUpDown_tconv.Value;
            limp.t_descan = (double)numericUpDown_tdesc.Value;
            limp.h_ini = (double)numericUpDown_hini.Value;

            // The window stays disabled during the run. On success it remains disabled until
            // fin_proceso runs.
            this.Enabled = false;
            ProgresoInic progr = new ProgresoInic();
            progr.Show();
            // Refresh paints the progress window before the blocking ejec call.
            progr.Refresh();
            EjecutaLimp ejec = new EjecutaLimp();
            bool ok = ejec.ejec(limp, modo);
            progr.Close();
            if (!ok)
            {
                MessageBox.Show(ejec.err_str, "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Enabled = true;
            }
        }

        public void fin_proceso(TiposEstado estado)
        {
            this.Enabled = true;
            // Planificar starts disabled and is enabled only after a FinOkSecto result. Nothing
            // here disables it again.
            if (estado == TiposEstado.FinOkSecto)
                button_planif.Enabled = true;
        }

        private void LimpiezaDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (OliviaGlob.inidlg != null)
                OliviaGlob.inidlg.Show();
        }
    }
}
