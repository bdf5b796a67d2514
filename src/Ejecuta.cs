using System;
using System.Diagnostics;
using System.IO;

namespace OliviaAddIn
{
    /// <summary>
    /// Base of the cleaning and collection runs: starts the engine if needed and follows the run
    /// in a ProgresoEjec window. Called from the UI thread, where the window is created.
    /// </summary>
    class Ejecuta
    {
        public string err_str = "";
        // Configuración que se envía a GeoFoto, la rellena configura_ops_geo
        public string str_cfg = "";

        public bool ejec()
        {
            ProgresoEjec progr = new ProgresoEjec();

            // Si no está ya en marcha, arranca GeoFoto con el puerto y espera a que aparezca
            if (progr.esta_geofoto(1, false) == null)
            {
                try
                {
                    ProcessStartInfo info = new ProcessStartInfo(OliviaGlob.Paths.PathGeofoto, OliviaGlob.puerto.ToString());
                    info.UseShellExecute = false;
                    info.WorkingDirectory = Path.GetDirectoryName(OliviaGlob.Paths.PathGeofoto);
                    Process.Start(info);
                }
                catch (Exception e)
                {
                    err_str = "No se puede iniciar GeoFoto " + OliviaGlob.Paths.PathGeofoto + ". " + e.Message;
                    progr.Dispose();
                    return false;
                }
                if (progr.esta_geofoto(5, true) == null)
                {
                    err_str = "No se ha iniciado GeoFoto " + OliviaGlob.Paths.PathGeofoto;
                    progr.Dispose();
                    return false;
                }
            }

            progr.start(str_cfg);
            return true;
        }
    }
}
