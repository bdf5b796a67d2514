/*
 * Holds shared lookup tables, enums and settings for the add-in as static members, so every caller
 * reads and writes one process-wide copy. Several string arrays are meant to be indexed by an
 * enum's integer value, and other arrays are sized by each enum's trailing N member. Nothing here
 * is computed except the name table, whose entries stay null until rellena_simbrec_vsm runs, so
 * that method must be called before nombre_simbrec_vsm is read.
 */
using System;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.Output;
using ESRI.ArcGIS.DataSourcesGDB;
using System.Windows.Forms;
using ESRI.ArcGIS.Geoprocessing;
using ESRI.ArcGIS.Display;

using System.Drawing.Printing;

namespace OliviaAddIn
{
    internal class RecogidaDef
    {
        /// <summary>
        /// Because this is a struct, assigning one Campos to another, such as campos to campos_def,
        /// copies every field rather than sharing them.
        /// </summary>
        public struct Campos
        {
            public string cons_id;
            public string cons_nomrec;
            public string cons_lateral;
            public string cons_fracc;
            public string cons_capac;
            public string cons_uds;
            public string cons_kgrec;
            public string cons_id_sens;
            public string cons_url_sens;
            public string cons_fecha_sens;
            public string cons_fechaf_sens;
            public DateTime fecha_sens;
            public DateTime fechaf_sens;
            public string cons_id_csv;
            public string cons_llen_csv;
            public string cons_fecha_csv;
            public string cons_fechai_csv;
            public string cons_fechaf_csv;
            public DateTime fechai_csv;
            public DateTime fechaf_csv;
        };

        /// <summary>
        /// N is not a vehicle type; its value, 3, is the count of members before it and sizes
        /// ancho_vehic and giro_vehic.
        /// </summary>
        public enum TiposVehic
        {
            Ejes3,
            Ejes2,
            Satelite,
            N
        };
        /// <summary>
        /// N has the value 6 and sizes t_vaci, so Otra (6) falls outside that array.
        /// </summary>
        public enum TiposCarga
        {
            Trasera,
            Lateral,
            Superior,
            Bilateral,
            BolseoPtaPta,
            Lavado,
            Otra,
            N
        }
        /// <summary>
        /// N has the value 6 and sizes dens_frac_cami and dens_frac_cont, so those arrays have a
        /// slot for Otra.
        /// </summary>
        public enum TiposFracción
        {
            Organica,
            Resto,
            Envases,
            Papel,
            Vidrio,
            Otra,
            N
        }
        /// <summary>
        /// Valid indices are 0 to 4, matching Organica through Vidrio by their enum value; Otra (5)
        /// and N fall outside this array.
        /// </summary>
        public static string[] tipos_fracc_str = new string[5] { "Organica", "Resto", "Envases", "Papel", "Vidrio" };
        /// <summary>
        /// Covers Trasera through Lavado (0 to 5); indexing with TiposCarga.Otra (6) goes past the
        /// end.
        /// </summary>
        public static string[] tipos_carg_str = new string[6] { "Trasera", "Lateral", "Superior", "Bilateral", "BolseoPtaPta", "Lavado" };
        /// <summary>
        /// Has six entries, one for every TiposFracción member before N, including Otra at index 5.
        /// </summary>
        public static string[] preffracc_gdb = new string[6] { "Org_", "Res_", "Env_", "Pap_", "Vid_", "Oth_" };
        /// <summary>
        /// Has seven entries, one for every TiposCarga member before N, including Otra at index 6.
        /// </summary>
        public static string[] prefcarg_gdb = new string[7] { "Tras_", "Lat_", "Supe_", "Bilat_", "BolsPta_", "Lav_", "Oth_"};
        public static string[] nombre_simbrec_vsm = new string[20];
        /// <summary>
        /// Writes fixed names into all 20 slots; calling it again just rewrites the same values.
        /// </summary>
        public static void rellena_simbrec_vsm()
        {
            nombre_simbrec_vsm[0] = "Autocompactador";
            nombre_simbrec_vsm[1] = "Bilateral";
            nombre_simbrec_vsm[2] = "Bolseo";
            nombre_simbrec_vsm[3] = "Caja_Abierta";
            nombre_simbrec_vsm[4] = "Neumatica";
            nombre_simbrec_vsm[5] = "Pilas";
            nombre_simbrec_vsm[6] = "CL Envases";
            nombre_simbrec_vsm[7] = "Cl Papel";
            nombre_simbrec_vsm[8] = "CL Vidrio";
            nombre_simbrec_vsm[9] = "CL Organica";
            nombre_simbrec_vsm[10] = "CL Resto";
            nombre_simbrec_vsm[11] = "CT Envases";
            nombre_simbrec_vsm[12] = "CT Papel";
            nombre_simbrec_vsm[13] = "CT Vidrio";
            nombre_simbrec_vsm[14] = "CT Organica";
            nombre_simbrec_vsm[15] = "CT Resto";
            nombre_simbrec_vsm[16] = "Iglu Envases";
            nombre_simbrec_vsm[17] = "Iglu Papel";
            nombre_simbrec_vsm[18] = "Iglu Vidrio";
            nombre_simbrec_vsm[19] = "Soterrados";
         }
        public static string[] simb_rec_vsm = new string[9];
        public static string[] simb_tipbasura = new string[5];
        /// <summary>
        /// Both density tables have 6 slots indexed by TiposFracción and start at zero.
        /// </summary>
        public static int[] dens_frac_cami = new int[(int)TiposFracción.N];
        public static int[] dens_frac_cont = new int[(int)TiposFracción.N];
        public static int kgrec_cont;
        public static double [] ancho_vehic = new double[(int)TiposVehic.N];
        public static double[] giro_vehic = new double[(int)TiposVehic.N];
        public static int [] t_vaci = new int [(int)TiposCarga.N];
        /// <summary>
        /// Both start with all string fields null and all DateTime fields at DateTime.MinValue.
        /// </summary>
        public static Campos campos, campos_def;
        /// <summary>
        /// Entry order matches the Lateralidad enum (Ambos, Dcha, Izqda), so (int)Lateralidad
        /// indexes this array.
        /// </summary>
        public static string[] tipos_lateralidad = new string[3] {"Ambos", "Derecha", "Izquierda"};
        public static bool kgrec_camp = false;
        public static bool lleno = false;
        public enum Lateralidad
        {
            Ambos, Dcha, Izqda, N
        };
        /// <summary>
        /// Starts null rather than empty, so readers must check for null before use.
        /// </summary>
        public static string[] filtro_str = null;
        /// <summary>
        /// Entry order matches TiposVehic (Ejes3, Ejes2, Satelite), so (int)TiposVehic indexes this
        /// array.
        /// </summary>
        public static string[] tipos_vehic_str = new string [3] {"3ejes_28Tn", "2ejes_15Tn", "Satélite_8Tn"};

        /// <summary>
        /// Every member is static, so an instance of this struct carries no data; values are read
        /// as RecogidaDef.Parametros.name, are shared process-wide, and start at zero.
        /// </summary>
        public struct Parametros
        {
            public static int    t_vaciM;
            public static int    t_vacim;
            public static int    t_llegsalM;
            public static int    t_llegsalm;
            public static int      t_llegsal;
            public static int    t_descM;
            public static int    t_descm;
            public static int      t_desc;
            public static int    t_convM;
            public static int    t_convm;
            public static int      t_conv;
            public static int    t_descansoM;
            public static int    t_descansom;
            public static int      t_descanso;
            public static int h_inicio;
            public static int dens_vehi_org;
            public static int dens_vehi_res;
            public static int dens_vehi_env;
            public static int dens_vehi_pap;
            public static int dens_vehi_vid;
            public static int dens_vehi_otr;
            public static int dens_cont_org;
            public static int dens_cont_res;
            public static int dens_cont_env;
            public static int dens_cont_pap;
            public static int dens_cont_vid;
            public static int dens_cont_otr;
            public static double anch_vehi_3;
            public static double anch_vehi_2;
            public static double anch_vehi_s;
            public static double rad_giro_3;
            public static double rad_giro_2;
            public static double rad_giro_s;
            public static int t_vaci_tra;
            public static int t_vaci_lat;
            public static int t_vaci_sup;
            public static int t_vaci_bi;
            public static int t_vaci_bol;
            public static int t_vaci_lav;
            public static int t_vaci_otr;
            public static int kgmaxM;
            public static int kgmaxm;
            public static int carga_maxM;
            public static int carga_maxm;
        };

    }


   

}
