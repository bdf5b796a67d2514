/*
 * Holds the add-in's global state as static fields and loads most of it from cfg.ini, a plain text
 * file of [section] headers and key=value lines in the assembly's folder. lee_ini_gen must run
 * before anything that reads these values: it sets PathWork, keeps the file's lines in lineas_ini,
 * fills OliviaGlob, LimpiezaDef and RecogidaDef fields by key name through reflection, and only
 * then builds the LimpiezaDef tables and where clauses that depend on them. guarda_ini_gen writes
 * the editable keys back through the same lookup, busca, so lines it does not touch are kept. The
 * remaining helpers are called around a run: listing local IPv4 addresses, deleting exported
 * shapefiles, passing a run's end state to the module window, and setting a progress bar's state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace OliviaAddIn
{
    /// <summary>
    /// Global state of the add-in: paths, engine address, open windows and the settings of
    /// cfg.ini, which lives in the add-in's folder (PathWork).
    /// </summary>
    public static class OliviaGlob
    {
        /// <summary>
        /// Static fields on a struct, used only as a named group; lee_ini_gen sets four of them
        /// from [General] and builds DirData and PathWork itself.
        /// </summary>
        public struct Paths
        {
            public static string PathGdbGen, PathGdbNw, PathData, DirData, PathNW, PathWork, PathCartela, PathGeofoto;
        }
        public struct Capas
        {
            /// <summary>
            /// Filled by lee_campos from [Capas]; a key is needed for each field, or reading the
            /// file fails.
            /// </summary>
            public static string ftclass_ejes, ftclass_muni;
        }
        public static string ip;
        public static int puerto;
        public static int coorsys;
        public static string manual;
        public static bool demo_id = false;
        public static bool ya_open_app = false;
        public static InicioDlg inidlg = null;
        public static DatosGDB gdb = null;
        public static DatosGDBLimp gdb_limp = null;
        public static DatosGDBReco gdb_reco = null;
        public static Maqueta mapa = new Maqueta();
        public static OliviaDef.GeneralDef.TiposOliv tip_oliv;
        public static string cartela_tto;
        public static string df_princip, df_secund, df_secund1;

        /// <summary>
        /// The file is always looked up in PathWork, so lee_ini, lee_val and guarda_ini_gen all
        /// need PathWork set first, which lee_ini_gen does.
        /// </summary>
        private const string nombre_ini = "cfg.ini";
        // Líneas de cfg.ini mientras las lee lee_ini_gen
        private static string[] lineas_ini;
        /// <summary>
        /// RecogidaDef.Campos members kept in section [CamposReco].
        /// </summary>
        private static readonly string[] campos_reco = { "cons_id", "cons_nomrec", "cons_lateral", "cons_fracc",
            "cons_capac", "cons_uds", "cons_kgrec", "cons_id_csv", "cons_llen_csv", "cons_fecha_csv",
            "cons_fechai_csv", "cons_fechaf_csv" };

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr w, IntPtr l);

        /// <summary>
        /// Reads cfg.ini into OliviaGlob, LimpiezaDef and RecogidaDef and fills the tables that
        /// depend on it. False with err_str when the file or one of its values is missing.
        /// </summary>
        public static bool lee_ini_gen(out string err_str)
        {
            err_str = "";
            // Must come first: lee_path resolves relative values against PathWork, and every later
            // file access combines with it.
            Paths.PathWork = Path.GetDirectoryName(typeof(OliviaGlob).Assembly.Location);
            if (!File.Exists(Path.Combine(Paths.PathWork, nombre_ini)))
            {
                err_str = "No se encuentra el archivo de configuración " + nombre_ini + " en " + Paths.PathWork;
                return false;
            }
            try
            {
                // Read once; lee_val, convierte and lee_campos below search this copy, not the
                // disk.
                lineas_ini = File.ReadAllLines(Path.Combine(Paths.PathWork, nombre_ini));
                Paths.PathGdbGen = lee_path("PathGdbGen");
                Paths.PathGdbNw = lee_path("PathGdbNw");
                Paths.PathCartela = lee_path("PathCartela");
                Paths.PathGeofoto = lee_path("PathGeofoto");
                // Trailing slashes are trimmed and one separator is added, so DirData always ends
                // in a separator whether or not the file has one; for example data/ and data both
                // give data plus one separator.
                Paths.DirData = lee_path("DirData").TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(Paths.DirData);
                // Convert.ChangeType with the invariant culture accepts 8080 for an int and True
                // or false for a bool; anything else throws the message built in convierte.
                puerto = (int)convierte("General", "puerto", typeof(int));
                coorsys = (int)convierte("General", "coorsys", typeof(int));
                demo_id = (bool)convierte("General", "demo_id", typeof(bool));
                manual = lee_val("General", "manual");
                df_princip = lee_val("General", "df_princip");
                df_secund = lee_val("General", "df_secund");
                df_secund1 = lee_val("General", "df_secund1");

                // Both classes read the same [Capas] section, so it must hold a key for every
                // public static field of each of them.
                lee_campos(typeof(Capas), "Capas");
                lee_campos(typeof(LimpiezaDef.Capas), "Capas");
                lee_campos(typeof(LimpiezaDef.Campos), "Campos");
                lee_campos(typeof(LimpiezaDef.Atributos), "Atributos");
                lee_campos(typeof(LimpiezaDef.Parametros), "Limpieza");
                lee_campos(typeof(RecogidaDef.Parametros), "Recogida");

                RecogidaDef.kgrec_cont = (int)convierte("Recogida", "kgrec_cont", typeof(int));
                RecogidaDef.lleno = (bool)convierte("Recogida", "lleno", typeof(bool));
                RecogidaDef.kgrec_camp = (bool)convierte("Recogida", "kgrec_camp", typeof(bool));
                // Copies into the existing arrays instead of replacing them, so the number of
                // names is fixed by RecogidaDef and must match.
                lee_lista("tipos_fracc", RecogidaDef.tipos_fracc_str);
                lee_lista("tipos_carg", RecogidaDef.tipos_carg_str);
                // Campos es un struct: se rellena una copia en caja y se devuelve
                object campos = RecogidaDef.campos_def;
                // A missing key stops the loop with an exception, leaving campos_def unchanged,
                // since the boxed copy is only stored back afterwards.
                foreach (string c in campos_reco)
                    typeof(RecogidaDef.Campos).GetField(c).SetValue(campos, lee_val("CamposReco", c));
                RecogidaDef.campos_def = (RecogidaDef.Campos)campos;
                // campos starts as a copy of the defaults read here; later changes to campos do
                // not alter campos_def.
                RecogidaDef.campos = RecogidaDef.campos_def;
            }
            catch (Exception e)
            {
                // Any missing or invalid value ends up here, so the tables below are never built
                // from a partly read file.
                err_str = e.Message;
                return false;
            }

            // These build from the values just read, such as field names and attributes, so they
            // run only after the whole file is read without error.
            LimpiezaDef.rellena_tto_gdb();
            LimpiezaDef.rellena_amb_gdb();
            LimpiezaDef.rellena_preftto_gdb();
            LimpiezaDef.rellena_simb_tiptto();
            LimpiezaDef.rellena_simblimp_vsm();
            LimpiezaDef.rellena_matrs();
            LimpiezaDef.inicia_tiempos();
            RecogidaDef.rellena_simbrec_vsm();
            forma_filtros_limp();
            return true;
        }

        /// <summary>
        /// Writes back to cfg.ini what the dialogs change: the two GDB paths, the cleaning fields
        /// and attributes, and the collection fields, names and kg options. Other lines are kept.
        /// </summary>
        public static bool guarda_ini_gen(out string err_str)
        {
            err_str = "";
            try
            {
                string path = Path.Combine(Paths.PathWork, nombre_ini);
                // Reads the file again rather than lineas_ini, so edits made on disk since loading
                // are kept.
                List<string> lineas = new List<string>(File.ReadAllLines(path));
                // lee_path stored a full path, so the saved value is absolute; a null path is
                // written as an empty value, which lee_path reads back as null.
                pon_ini(lineas, "General", "PathGdbGen", Paths.PathGdbGen);
                pon_ini(lineas, "General", "PathGdbNw", Paths.PathGdbNw);
                foreach (FieldInfo f in typeof(LimpiezaDef.Campos).GetFields())
                    pon_ini(lineas, "Campos", f.Name, (string)f.GetValue(null));
                foreach (FieldInfo f in typeof(LimpiezaDef.Atributos).GetFields())
                    pon_ini(lineas, "Atributos", f.Name, (string)f.GetValue(null));
                foreach (string c in campos_reco)
                    pon_ini(lineas, "CamposReco", c, (string)typeof(RecogidaDef.Campos).GetField(c).GetValue(RecogidaDef.campos));
                // Written with the invariant culture and in Boolean.ToString form so that
                // convierte can parse them on the next load.
                pon_ini(lineas, "Recogida", "kgrec_cont", RecogidaDef.kgrec_cont.ToString(CultureInfo.InvariantCulture));
                pon_ini(lineas, "Recogida", "lleno", RecogidaDef.lleno.ToString());
                pon_ini(lineas, "Recogida", "kgrec_camp", RecogidaDef.kgrec_camp.ToString());
                pon_ini(lineas, "Recogida", "tipos_fracc", string.Join(",", RecogidaDef.tipos_fracc_str));
                pon_ini(lineas, "Recogida", "tipos_carg", string.Join(",", RecogidaDef.tipos_carg_str));
                // The whole file is rewritten in one call; if an exception occurs before this
                // line, the file on disk is left as it was.
                File.WriteAllLines(path, lineas);
            }
            catch (Exception e)
            {
                err_str = "Error al guardar la configuración en " + nombre_ini + ". " + e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Value of clave in [seccion] of cfg.ini, or null when it is not there.
        /// </summary>
        public static string lee_ini(string seccion, string clave)
        {
            try
            {
                // Reads from disk on each call and turns any failure, including a missing file,
                // into null, so callers cannot tell a missing key from an unreadable file.
                return valor(File.ReadAllLines(Path.Combine(Paths.PathWork, nombre_ini)), seccion, clave);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string valor(IList<string> lineas, string seccion, string clave)
        {
            int i = busca(lineas, seccion, clave);
            if (i < 0)
                return null;
            // Skips the key and the equals sign and trims the rest; for puerto=8080 the result is
            // 8080.
            return lineas[i].Trim().Substring(clave.Length + 1).Trim();
        }

        /// <summary>
        /// Index of the line "clave=..." of [seccion], or -1.
        /// </summary>
        private static int busca(IList<string> lineas, string seccion, string clave)
        {
            // Null until the first header, so key lines above any [section] never match.
            string sec = null;
            for (int i = 0; i < lineas.Count; i++)
            {
                string l = lineas[i].Trim();
                // A header line changes the current section; later keys are compared against that
                // section until the next header.
                if (l.StartsWith("[") && l.EndsWith("]"))
                    sec = l.Substring(1, l.Length - 2);
                else if (sec == seccion && l.StartsWith(clave + "="))
                    return i;
            }
            return -1;
        }

        private static string lee_val(string seccion, string clave)
        {
            string val = valor(lineas_ini, seccion, clave);
            if (val == null)
                throw new Exception("No se encuentra el valor " + clave + " de [" + seccion + "] en " + nombre_ini);
            return val;
        }

        private static object convierte(string seccion, string clave, Type tipo)
        {
            string val = lee_val(seccion, clave);
            try
            {
                return Convert.ChangeType(val, tipo, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                throw new Exception("Valor no válido de " + clave + " en [" + seccion + "] de " + nombre_ini + ": " + val);
            }
        }

        /// <summary>
        /// Path of clave in [General], resolved against PathWork; null when empty.
        /// </summary>
        private static string lee_path(string clave)
        {
            string val = lee_val("General", clave);
            // An empty value means no path, which lets cfg.ini leave a GDB unset.
            if (val.Length == 0)
                return null;
            // Path.Combine keeps an absolute value as it is; a relative one such as ..\datos is
            // taken from the add-in folder and normalised by GetFullPath.
            return Path.GetFullPath(Path.Combine(Paths.PathWork, val));
        }

        /// <summary>
        /// Sets every static field of tipo from the key of the same name in [seccion].
        /// </summary>
        private static void lee_campos(Type tipo, string seccion)
        {
            // Every public static field of tipo needs a key of the same name in the section,
            // converted to that field's type.
            foreach (FieldInfo f in tipo.GetFields(BindingFlags.Public | BindingFlags.Static))
                f.SetValue(null, convierte(seccion, f.Name, f.FieldType));
        }

        /// <summary>
        /// Comma-separated names of [Recogida] copied into lista, which keeps its length.
        /// </summary>
        private static void lee_lista(string clave, string[] lista)
        {
            // Split does not trim, so spaces around commas remain part of each name.
            string[] val = lee_val("Recogida", clave).Split(',');
            if (val.Length != lista.Length)
                throw new Exception("Se esperan " + lista.Length + " valores en " + clave + " de [Recogida] en " + nombre_ini);
            val.CopyTo(lista, 0);
        }

        private static void pon_ini(List<string> lineas, string seccion, string clave, string valor)
        {
            int i = busca(lineas, seccion, clave);
            // Replaces the existing line but drops anything after the value on that line.
            if (i >= 0)
                lineas[i] = clave + "=" + valor;
            else
            {
                // A missing key is added at the end under its own new header line; busca finds it
                // there on the next lookup, since it sits directly under a header of its section.
                lineas.Add("[" + seccion + "]");
                lineas.Add(clave + "=" + valor);
            }
        }

        /// <summary>
        /// Where clause of each ambit (index AmbitsTra) from the ENTIDAD and MECANIZ fields and
        /// the attribute values. The street axes and the containers take every row of their class.
        /// </summary>
        public static void forma_filtros_limp()
        {
            string ent = LimpiezaDef.Campos.consulta_entidad;
            // Ends with the equals sign so each clause only appends the quoted S or N; for example
            // field = 'value' AND mech_field = 'S'.
            string mec = " AND " + LimpiezaDef.Campos.consulta_mecan + " = ";
            // Same array object as LimpiezaDef.filtro_str, so the clauses are written in place.
            string[] f = LimpiezaDef.filtro_str;

            // An empty clause here means no attribute filter for the street axes or the
            // containers.
            f[(int)LimpiezaDef.AmbitsTra.AmbEjeCalle] = "";
            f[(int)LimpiezaDef.AmbitsTra.AmbBordLibreMec] = igual(ent, LimpiezaDef.Atributos.atr_bord) + mec + "'S'";
            f[(int)LimpiezaDef.AmbitsTra.AmbBordLibreNoMec] = igual(ent, LimpiezaDef.Atributos.atr_bord) + mec + "'N'";
            f[(int)LimpiezaDef.AmbitsTra.AmbBordAparc] = igual(ent, LimpiezaDef.Atributos.atr_aparc);
            f[(int)LimpiezaDef.AmbitsTra.AmbAceMec] = igual(ent, LimpiezaDef.Atributos.atr_acera) + mec + "'S'";
            f[(int)LimpiezaDef.AmbitsTra.AmbAceNoMec] = igual(ent, LimpiezaDef.Atributos.atr_acera) + mec + "'N'";
            f[(int)LimpiezaDef.AmbitsTra.AmbCallePeatMec] = igual(ent, LimpiezaDef.Atributos.atr_peat) + mec + "'S'";
            f[(int)LimpiezaDef.AmbitsTra.AmbCallePeatNoMec] = igual(ent, LimpiezaDef.Atributos.atr_peat) + mec + "'N'";
            f[(int)LimpiezaDef.AmbitsTra.AmbBordHojaMec] = igual(ent, LimpiezaDef.Atributos.atr_hoja) + mec + "'S'";
            f[(int)LimpiezaDef.AmbitsTra.AmbBordHojaNoMec] = igual(ent, LimpiezaDef.Atributos.atr_hoja) + mec + "'N'";
            f[(int)LimpiezaDef.AmbitsTra.AmbConte] = "";
            f[(int)LimpiezaDef.AmbitsTra.AmbPape] = igual(ent, LimpiezaDef.Atributos.atr_pape);
            f[(int)LimpiezaDef.AmbitsTra.AmbZInf] = igual(ent, LimpiezaDef.Atributos.atr_infan);
            f[(int)LimpiezaDef.AmbitsTra.AmbPipi] = igual(ent, LimpiezaDef.Atributos.atr_pipi);
            f[(int)LimpiezaDef.AmbitsTra.AmbSane] = igual(ent, LimpiezaDef.Atributos.atr_sane);
        }

        // Valor entre comillas con las comillas simples dobladas, como en Comun.selec_polig
        private static string igual(string campo, string valor)
        {
            // Doubling single quotes keeps a value containing a quote inside the string literal,
            // so a value like O'X becomes 'O''X'.
            return campo + " = '" + (valor == null ? valor : valor.Replace("'", "''")) + "'";
        }

        /// <summary>
        /// IPv4 addresses the machine's host name resolves to.
        /// </summary>
        public static string[] dame_local_ips()
        {
            List<string> ips = new List<string>();
            // The result follows the order DNS returns and may be empty if the host name has no
            // IPv4 address.
            foreach (IPAddress ad in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (ad.AddressFamily == AddressFamily.InterNetwork)
                    ips.Add(ad.ToString());
            }
            return ips.ToArray();
        }

        /// <summary>
        /// Deletes the shapefiles the runs exported to DirData (data and network, with their
        /// companion files).
        /// </summary>
        public static void borra_files()
        {
            // DirData is null until lee_ini_gen has run, so calling this earlier does nothing.
            if (Paths.DirData == null || !Directory.Exists(Paths.DirData))
                return;
            foreach (string ext in new string[] { ".shp", ".shx", ".dbf", ".prj", ".cpg" })
            {
                // Every file with these extensions in DirData is removed, not only files of the
                // current run.
                foreach (string file in Directory.GetFiles(Paths.DirData, "*" + ext))
                {
                    try
                    {
                        // A file that cannot be deleted, for example one still open, is skipped
                        // silently and the loop goes on.
                        File.Delete(file);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Hands the end state of a run to the open window of the module that started it.
        /// </summary>
        public static void fin_proceso(TiposEstado estado)
        {
            if (inidlg == null)
                return;
            // tip_oliv decides which window gets the state; if that window is closed, the state is
            // dropped.
            if (tip_oliv == OliviaDef.GeneralDef.TiposOliv.limpieza)
            {
                if (inidlg.lim != null)
                    inidlg.lim.fin_proceso(estado);
            }
            else if (inidlg.reco != null)
                inidlg.reco.fin_proceso(estado);
        }

        /// <summary>
        /// Colour state of the bar: 1 normal, 2 error (PBM_SETSTATE).
        /// </summary>
        public static void ProgressBarSetState(ProgressBar pBar, int state)
        {
            // The state goes in wParam and lParam is unused; the message is sent to the bar's
            // window handle, so the control must already have one.
            SendMessage(pBar.Handle, 0x410, (IntPtr)state, IntPtr.Zero);
        }
    }
}
