/*
 * Starting window where the user chooses a working geodatabase and a navigable network, then opens
 * cleaning, collection or layout work. The three task buttons stay disabled until both path
 * buttons show a selected path. The chosen paths are stored in OliviaGlob.Paths, and stored paths
 * whose folders no longer exist are dropped when the window opens. The cleaning and collection
 * buttons create the matching data object in OliviaGlob, save the general configuration and then
 * show their dialog while this window stays hidden. Closing the window clears
 * OliviaGlob.ya_open_app and, outside demo mode, calls OliviaGlob.borra_files.
 */
namespace OliviaAddIn
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    using Microsoft.Win32;
    using ESRI.ArcGIS.Display;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.ArcMapUI;
    using ESRI.ArcGIS.Geoprocessing;
    using ESRI.ArcGIS.Geometry;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.DataSourcesFile;
    using ESRI.ArcGIS.DataSourcesGDB;
    using ESRI.ArcGIS.Framework;
    using ESRI.ArcGIS.esriSystem;
    using System.IO;
    using ESRI.ArcGIS.Catalog;
    using ESRI.ArcGIS.ADF;

    /// <summary>
    /// Clase para Formulario de Inicio.
    /// </summary>
    public partial class InicioDlg : System.Windows.Forms.Form
    {
        // Variables privadas
        #region Variables Privadas
        private string text_selec_gdb = "Seleccionar GDB";
        /// <summary>
        /// Prefixes shown before the chosen path once a selection is made.
        /// </summary>
        private string text_si_gdb = "GDB : ";
        /// <summary>
        /// The prompt texts must equal the designer texts of the path buttons, trailing space
        /// included, because pon_text_bt_gdb and pon_text_bt_nw compare button text with them to
        /// tell whether a path has been chosen.
        /// </summary>
        private string text_selec_nw = "Seleccionar NW ";
        private string text_si_nw = "Red Navegable : ";
        #endregion

        /// <summary>
        /// Hold the last task dialog opened from this window.
        /// </summary>
        public LimpiezaDlg lim = null;
        public RecogidaDlg reco = null;

        #region Constructor
        public InicioDlg()
        {
            try
            {
                Application.EnableVisualStyles();
                InitializeComponent();

                // Task buttons start disabled; the path buttons are left enabled.
                enable_buttons(false, false);

                // Directory.Exists returns false for a null path as well as a missing one, so a
                // stored path is kept only if its folder is still on disk.
                if (!Directory.Exists(OliviaGlob.Paths.PathGdbGen))
                    OliviaGlob.Paths.PathGdbGen = null;
                if (!Directory.Exists(OliviaGlob.Paths.PathGdbNw))
                    OliviaGlob.Paths.PathGdbNw = null;

                // With both paths valid, only the second call enables the task buttons: after
                // pon_text_bt_gdb the network button still shows its prompt, and only
                // pon_text_bt_nw then finds both set.
                if (OliviaGlob.Paths.PathGdbGen != null)
                {
                    pon_text_bt_gdb();                                        
                }
                if (OliviaGlob.Paths.PathGdbNw != null)
                {
                    pon_text_bt_nw();
                }
                
                // In demo mode the network button is moved right under the GDB button, at that
                // button's Y plus its height, and the window is enlarged.
                if (OliviaGlob.demo_id)
                {
                    Point p = button_gdb.Location;
                    p.Y += button_gdb.Height;
                    button_nw.Location = p;

                    this.Height += (button_nw.Height * 2);
                    this.Width += 100;
                }
                
            }
            catch (Exception)
            {
                MessageBox.Show("Error al iniciar la ventana de Inicio", "Olivia", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }
        }
        #endregion

        #region Métodos
        // Habilitar botones.
        private void enable_buttons(bool en, bool gdb_tambien = false)
        {
            // en reaches the path buttons only when gdb_tambien is true; by default they are left
            // as they are.
            this.button_maqueta.Enabled = this.button_resi.Enabled = this.button_limp.Enabled = en;
            if (gdb_tambien)
            {
                this.button_gdb.Enabled = en;
                this.button_nw.Enabled = en;
            }
            
        }
        
        private void button_limp_Click(object sender, EventArgs e)
        {
            try
            {
                // All buttons are disabled while the data object and dialog are built, then
                // re-enabled so they work if this window is shown again.
                enable_buttons(false, true);

                OliviaGlob.gdb_limp = new DatosGDBLimp();
                // OliviaGlob.gdb and gdb_limp refer to the same object, so code using either one
                // sees the same state.
                OliviaGlob.gdb = OliviaGlob.gdb_limp;

                lim = new LimpiezaDlg();
                this.Hide(); // Se oculta.
                enable_buttons(true, true);
                string err_str = "";
                // If the general configuration cannot be saved, the error is shown and this window
                // closes, which runs InicioDlg_FormClosed; the cleaning dialog is then never
                // shown.
                if (!OliviaGlob.guarda_ini_gen(out err_str))
                {
                    MessageBox.Show(err_str, "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                    return;
                }
                lim.Show();
            }
            catch (Exception)
            {
                MessageBox.Show("Error al iniciar la ventana de Limpieza", "Olivia", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                enable_buttons(true, true);
                return;
            }
        }

        private void button_resi_Click(object sender, EventArgs e)
        {
            try
            {
                enable_buttons(false, true);

                OliviaGlob.gdb_reco = new DatosGDBReco();
                // Same sequence as the cleaning button, using DatosGDBReco and RecogidaDlg.
                OliviaGlob.gdb = OliviaGlob.gdb_reco;

                reco = new RecogidaDlg();
                this.Hide(); // Se oculta.
                enable_buttons(true, true);
                string err_str = "";
                if (!OliviaGlob.guarda_ini_gen(out err_str))
                {
                    MessageBox.Show(err_str, "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                    return;
                }
                reco.Show();
            }
            catch (Exception)
            {
                MessageBox.Show("Error al iniciar la ventana de Recogida", "Olivia", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                enable_buttons(true, true);
                return;
            }
        }

        private void InicioDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Marks the application as no longer open; demo mode skips borra_files.
            OliviaGlob.ya_open_app = false;
            if (OliviaGlob.demo_id)
                return;
            OliviaGlob.borra_files();
        }

        private void button_maqueta_Click(object sender, EventArgs e)
        {
            try
            {
                this.Hide();                
                OliviaGlob.gdb = new DatosGDB();
                // maqueta receives this window's handle; the window closes whether it succeeds or
                // fails, and mapa.err_str is shown first on failure.
                if (!OliviaGlob.mapa.maqueta(this.Handle))
                {
                    MessageBox.Show(OliviaGlob.mapa.err_str, "Olivia", MessageBoxButtons.OK, 
                        MessageBoxIcon.Error);
                    Close();
                    return;
                }
                Close();
            }
            catch (Exception)
            {
                MessageBox.Show("Error al iniciar la ventana de Maquetación", "Olivia", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }
        }             

        private void button_gdb_Click(object sender, EventArgs e)
        {
            IWorkspace dstWs = null;
            try 
            {
                String message_noseleccion = "¿Desea cancelar el proceso?";
                string titulo = "Seleccionar GDB de trabajo";
                // selec_gdb gets the window handle as an int and the question shown when nothing
                // is chosen; a null result means no workspace was selected.
                dstWs = FunGDB.selec_gdb(titulo, this.Handle.ToInt32(), message_noseleccion);

                if (dstWs != null)
                {
                    OliviaGlob.Paths.PathGdbGen = dstWs.PathName;                    
                    pon_text_bt_gdb();                    
                }
                else 
                {          
                    // Restoring the prompt text and icon disables the task buttons now, and keeps
                    // pon_text_bt_nw from enabling them until a GDB is chosen again.
                    button_gdb.Text = text_selec_gdb;
                    button_gdb.Image = Properties.Resources.folder_gdb;
                    enable_buttons(false, false);
                }
            }
            catch (Exception)
            { 
            }
            
        }

        private void button_nw_Click(object sender, EventArgs e)
        {
            IWorkspace dstWs = null;
            try
            {
                String message_noseleccion = "¿Desea cancelar el proceso?";
                string titulo = "Seleccionar la red navegable";
                dstWs = FunGDB.selec_gdb(titulo, this.Handle.ToInt32(), message_noseleccion);

                if (dstWs != null)
                {
                    OliviaGlob.Paths.PathGdbNw = dstWs.PathName;                    
                    pon_text_bt_nw();                    
                }
                else
                {   
                    // Mirrors the GDB case, so pon_text_bt_gdb will not enable the task buttons
                    // until a network is chosen again.
                    button_nw.Text = text_selec_nw;
                    button_nw.Image = Properties.Resources.folder_nw;
                    enable_buttons(false, false);
                }
            }
            catch (Exception)
            {
            }
        }

        private void btn_help_Click(object sender, EventArgs e)
        {
            string[] files = null;
            try
            {
                // Searches only PathWork for a file named manual plus .pdf, and opens each match
                // with the program associated with it.
                files = System.IO.Directory.GetFiles(OliviaGlob.Paths.PathWork, OliviaGlob.manual + ".pdf");

                // An empty result only shows the message; the loop then has nothing to open.
                if (files.Length <= 0)
                    MessageBox.Show("No se encuentra el archivo " + OliviaGlob.manual + ".pdf en la ubicación "
                        + OliviaGlob.Paths.PathWork, "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                foreach (string s in files)
                {
                    System.Diagnostics.Process.Start(s);
                }
            }
            catch (Exception)
            {
                // A missing PathWork folder or a failure to start a viewer ends up here.
                MessageBox.Show("Error al abrir el manual de ayuda " + OliviaGlob.manual + ".pdf", "Olivia", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }
        }

        private void pon_text_bt_gdb()
        {
            // Replaces the prompt with the path and removes the icon; the task buttons are enabled
            // only if the network button has also moved past its prompt.
            button_gdb.Text = text_si_gdb + OliviaGlob.Paths.PathGdbGen;
            button_gdb.Image = null;
            if (button_nw.Text != text_selec_nw)
                enable_buttons(true, false);
        }
        private void pon_text_bt_nw()
        {
            // Same as pon_text_bt_gdb, but checks whether the GDB button has moved past its
            // prompt.
            button_nw.Text = text_si_nw + OliviaGlob.Paths.PathGdbNw;
            button_nw.Image = null;
            if (button_gdb.Text != text_selec_gdb)
                enable_buttons(true, false);
        }

        #endregion
        

    }
}
