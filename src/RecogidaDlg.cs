/*
 * Builds one Recogida from stored defaults and lets the user change it through the combos, the
 * buttons and the numeric fields, then starts a run. Each combo writes its selected index, and the
 * values looked up by that index, straight into reco. The capacity list depends on the loading
 * type and the vehicle, and the kg per trip depends on the capacity and the fraction. The run
 * buttons copy the numeric fields into reco and call EjecutaReco. fin_proceso re-enables the
 * window when the run ends.
 */
namespace OliviaAddIn
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Main window of the waste-collection module: sets up a Recogida and starts its runs.
    /// OliviaGlob.gdb_reco must exist before it is built.
    /// </summary>
    public partial class RecogidaDlg : System.Windows.Forms.Form
    {
        /// <summary>
        /// The single Recogida that every handler and sub-dialog edits in place; ejecuta passes it
        /// to EjecutaReco.
        /// </summary>
        public Recogida reco = null;

        public RecogidaDlg()
        {
            InitializeComponent();

            reco = new Recogida();
            // Campos y kg como los daría RecoCampos al aceptar, y tiempos de [Recogida]
            RecoCampos.toma_campos(reco);
            reco.t_conv = RecogidaDef.Parametros.t_conv;
            reco.t_descan = RecogidaDef.Parametros.t_descanso;
            reco.h_ini = RecogidaDef.Parametros.h_inicio;
            reco.t_descarg = RecogidaDef.Parametros.t_desc;
            reco.t_despl_insta = RecogidaDef.Parametros.t_llegsal;
            // AddRange leaves every combo with nothing selected and fires no SelectedIndexChanged,
            // so tipo_frac, tipo_carg and tipo_vehic keep the values Recogida starts with until
            // the user picks.
            comboBox_frac.Items.AddRange(RecogidaDef.tipos_fracc_str);
            comboBox_carg.Items.AddRange(RecogidaDef.tipos_carg_str);
            comboBox_vehic.Items.AddRange(RecogidaDef.tipos_vehic_str);
            comboBox_lat.Items.AddRange(RecogidaDef.tipos_lateralidad);
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum
            // (0..100000 here), so a negative or larger default from [Recogida] fails while the
            // window is being built.
            numericUpDown_nsec.Value = reco.n_secdef;
            numericUpDown_tconv.Value = (decimal)reco.t_conv;
            numericUpDown_tdesc.Value = (decimal)reco.t_descan;
            numericUpDown_hini.Value = (decimal)reco.h_ini;
        }

        /// <summary>
        /// Loads of the chosen loading type and vehicle. The rows of cargas_max_vehic go rear, side,
        /// bilateral, top: Superior and Bilateral are swapped against tipos_carg_str.
        /// </summary>
        private Recogida.CargaMax dame_carga()
        {
            // Every other loading type is used as it stands. tipo_vehic indexes the second
            // dimension directly, so both indices must be 0 or more; the callers check this first.
            int icar = reco.tipo_carg;
            if (icar == (int)RecogidaDef.TiposCarga.Superior)
                icar = (int)RecogidaDef.TiposCarga.Bilateral;
            else if (icar == (int)RecogidaDef.TiposCarga.Bilateral)
                icar = (int)RecogidaDef.TiposCarga.Superior;
            return reco.cargas_max_vehic[icar, reco.tipo_vehic];
        }

        // Capacidades posibles del vehículo con el tipo de carga elegido
        private void pon_capacidades()
        {
            comboBox_capac.Items.Clear();
            // The list stays empty until both a loading type and a vehicle are chosen, so
            // dame_carga is never called with an index of -1.
            if ((reco.tipo_carg < 0) || (reco.tipo_vehic < 0))
                return;
            Recogida.CargaMax carg = dame_carga();
            for (int i = 0; i < carg.n; i++)
                comboBox_capac.Items.Add(carg.vol[i]);
            // Clear left SelectedIndex at -1, so setting i_def raises
            // comboBox_capac_SelectedIndexChanged and recomputes the kg at once. When n is 0, no
            // capacity is selected and label_kg keeps its old text.
            if (carg.n > 0)
                comboBox_capac.SelectedIndex = carg.i_def;
        }

        /// <summary>
        /// Kg per trip: the chosen volume times the truck density of the fraction, plus the kg
        /// offset of that volume and fraction when there is one.
        /// </summary>
        private void pon_kg()
        {
            int i = comboBox_capac.SelectedIndex;
            // A fraction picked before any capacity computes nothing here; the kg is computed only
            // once a capacity is also selected.
            if ((i < 0) || (reco.tipo_frac < 0))
                return;
            Recogida.CargaMax carg = dame_carga();
            // Example: a volume of 20 and a density of 100 give 2000, and an offset of 50 for that
            // volume and fraction makes 2050 kg.
            reco.carg_max_vehic = carg.vol[i] * RecogidaDef.dens_frac_cami[reco.tipo_frac];
            if (carg.offset != null)
                reco.carg_max_vehic += carg.offset[i, reco.tipo_frac];
            label_kg.Text = reco.carg_max_vehic + " kg";
        }

        private void comboBox_frac_SelectedIndexChanged(object sender, EventArgs e)
        {
            reco.tipo_frac = comboBox_frac.SelectedIndex;
            // Container density follows the fraction. pon_kg is called again because the truck
            // density also changes.
            reco.dens_cont = RecogidaDef.dens_frac_cont[reco.tipo_frac];
            pon_kg();
        }

        private void comboBox_carg_SelectedIndexChanged(object sender, EventArgs e)
        {
            reco.tipo_carg = comboBox_carg.SelectedIndex;
            // A new loading type means a different row of cargas_max_vehic, so the capacity list
            // is rebuilt and its default entry is selected again.
            reco.t_vaci = RecogidaDef.t_vaci[reco.tipo_carg];
            pon_capacidades();
        }

        private void comboBox_vehic_SelectedIndexChanged(object sender, EventArgs e)
        {
            reco.tipo_vehic = comboBox_vehic.SelectedIndex;
            reco.anch_vehic = RecogidaDef.ancho_vehic[reco.tipo_vehic];
            reco.giro_vehic = RecogidaDef.giro_vehic[reco.tipo_vehic];
            pon_capacidades();
        }

        private void comboBox_capac_SelectedIndexChanged(object sender, EventArgs e)
        {
            pon_kg();
        }

        private void comboBox_lat_SelectedIndexChanged(object sender, EventArgs e)
        {
            reco.lateralidad = comboBox_lat.SelectedIndex;
        }

        private void button_campos_Click(object sender, EventArgs e)
        {
            // Modal; RecoCampos edits the fields of the same reco.
            new RecoCampos(reco).ShowDialog();
        }

        private void button_csv_Click(object sender, EventArgs e)
        {
            new DatosCsv(reco).ShowDialog();
        }

        private void button_zonas_Click(object sender, EventArgs e)
        {
            // Out parameters are always assigned, so a failed selection still overwrites text_zon
            // and geom_zonas. The button then shows only the base text.
            bool ok = reco.selec_polig("Seleccionar zonas", this.Handle.ToInt32(), out reco.text_zon, out reco.geom_zonas);
            button_zonas.Text = ok ? reco.text_selec_zonas + ": " + reco.text_zon : reco.text_selec_zonas;
        }

        private void button_turnos_Click(object sender, EventArgs e)
        {
            bool ok = reco.selec_polig("Seleccionar turnos", this.Handle.ToInt32(), out reco.text_turnos, out reco.geom_turnos);
            button_turnos.Text = ok ? reco.text_selec_turno + ": " + reco.text_turnos : reco.text_selec_turno;
        }

        private void button_instal_Click(object sender, EventArgs e)
        {
            string text;
            // The description is kept only on the button; reco stores just the two coordinates.
            bool ok = reco.selec_instal("Seleccionar instalación", this.Handle.ToInt32(), out text, out reco.coords_instala[0], out reco.coords_instala[1]);
            button_instal.Text = ok ? reco.text_selec_instal + ": " + text : reco.text_selec_instal;
        }

        private void button_descarg_Click(object sender, EventArgs e)
        {
            string text;
            bool ok = reco.selec_instal("Seleccionar instalación de descarga", this.Handle.ToInt32(), out text, out reco.coords_descarg[0], out reco.coords_descarg[1]);
            button_descarg.Text = ok ? reco.text_selec_descarg + ": " + text : reco.text_selec_descarg;
        }

        private void button_secto_Click(object sender, EventArgs e)
        {
            // The three run buttons differ only in the mode they pass.
            ejecuta((int)OliviaDef.GeneralDef.ModosCalcu.SECTORIZACION);
        }

        private void button_planif_Click(object sender, EventArgs e)
        {
            ejecuta((int)OliviaDef.GeneralDef.ModosCalcu.PLANIFICACION);
        }

        private void button_todo_Click(object sender, EventArgs e)
        {
            ejecuta((int)OliviaDef.GeneralDef.ModosCalcu.TODO);
        }

        /// <summary>
        /// Exports and starts the run; the window stays disabled until fin_proceso, unless the
        /// start fails.
        /// </summary>
        private void ejecuta(int modo)
        {
            // The numeric fields reach reco only here, so reco holds the edited values only from
            // the moment a run starts.
            reco.n_secdef = (int)numericUpDown_nsec.Value;
            reco.t_conv = (double)numericUpDown_tconv.Value;
            reco.t_descan = (double)numericUpDown_tdesc.Value;
            reco.h_ini = (double)numericUpDown_hini.Value;

            // The window is re-enabled either below, when the start fails, or later by
            // fin_proceso.
            this.Enabled = false;
            ProgresoInic progr = new ProgresoInic();
            progr.Show();
            progr.Refresh();
            EjecutaReco ejec = new EjecutaReco();
            bool ok = ejec.ejec(reco, modo);
            // The progress window is closed whether or not the start succeeded.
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
            // Planificar starts disabled and is enabled only after a sectorization ends OK;
            // nothing here disables it again.
            if (estado == TiposEstado.FinOkSecto)
                button_planif.Enabled = true;
        }

        private void RecogidaDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing brings back the start dialog, if there is one.
            if (OliviaGlob.inidlg != null)
                OliviaGlob.inidlg.Show();
        }
    }
}
