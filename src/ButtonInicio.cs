/*
 * Starts the add-in from an ArcMap toolbar button. OnClick reads the general configuration, picks
 * a local IP, checks that the required library sits beside the host executable, and only then
 * opens the start dialog. Each check shows its own error box and stops the launch.
 * OliviaGlob.ya_open_app is set once the dialog is shown, and OnUpdate reads it to grey the button
 * out, so the button cannot open a second dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using ESRI.ArcGIS.ArcMapUI;



namespace OliviaAddIn
{
    public class ButtonInicio : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        public ButtonInicio()
        {
        }


        
        protected override void OnClick()
        {
            try
            {

                bool ok = true;
                // The inner try separates two cases: a configuration read that throws is reported
                // as an inaccessible cfg.ini, while one that returns false has its message in st
                // shown as given.
                try
                {

                    string st;
                    if (!OliviaGlob.lee_ini_gen(out st))
                    {
                        ok = false;
                        MessageBox.Show(st, "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    ok = true;

                }
                catch (Exception)
                {
                    MessageBox.Show("Error al iniciar Olivia. No se puede acceder al archivo de configuración: cfg.ini. Comprobar accesibilidad a la carpeta.", "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (!ok) return;

                if (!coge_ip()) return;

                if (!comprueba_dlls()) return;

                Application.EnableVisualStyles();
              
                ArcMap.Application.CurrentTool = null;

                OliviaGlob.inidlg = new InicioDlg();
                OliviaGlob.ya_open_app = true;
                OliviaGlob.inidlg.Show();

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ArcMap polls OnUpdate to refresh the button, which stays disabled while ya_open_app is
        /// true.
        /// </summary>
        protected override void OnUpdate()
        {

            this.Enabled = !OliviaGlob.ya_open_app;
        }

        protected bool coge_ip()
        {

            try
            {
                //coje la ip
                string[] ips = OliviaGlob.dame_local_ips();
                // The first address returned is used; with a null or empty array it falls back to
                // the loopback address.
                if (ips != null && ips.Length > 0) OliviaGlob.ip = ips[0];
                else OliviaGlob.ip = "127.0.0.1";
                return true;

            }
            catch (Exception) { }
            MessageBox.Show("Error al coger la IP.", "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        protected bool comprueba_dlls()
        {
            string path = null;
            string dll_name = null;

            try
            {
                // The list holds only igt_base.dll; every name added is checked in turn against
                // Application.StartupPath, the host process's folder.
                List<string> dlls = new List<string>();

                dlls.Add("igt_base.dll");
                int i;
                for (i = 0; i < dlls.Count; i++)
                {
                    dll_name = dlls[i];
                    path = Path.Combine(Application.StartupPath, dll_name);
                    if (!File.Exists(path))
                    {
                        MessageBox.Show("No se encuentran las librerías necesarias, compruebe la instalación" , "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception) { }
            // Reached only after an exception; dll_name and path then hold the entry being
            // checked, or null if the failure came before the loop.
            MessageBox.Show("Error al comprobar las dll " + dll_name + "ubicada en:" + path, "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

    }

}
