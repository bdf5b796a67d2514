/*
 * Central catalogue of street-cleaning definitions: enums for the work ambits (AmbitsTra) and the
 * treatment types (TiposTto), static holders for parameters and names, and parallel arrays indexed
 * by those enums. The rellena_* methods and inicia_tiempos fill the arrays, either with fixed
 * names or with values copied from Parametros and Atributos at the moment they run. They must
 * therefore be called after those statics are loaded, or the copies stay zero or null. Arrays
 * keyed by treatment have TtoCustom (18) slots and arrays keyed by ambit have AmbN (15) slots, so
 * the -1 not-defined values and TtoCustom itself never index them.
 */
namespace OliviaAddIn
{
    using System.Data.SqlClient;
	using System.Data.SqlTypes;
    using ESRI.ArcGIS.Geometry;

    public static class LimpiezaDef
    {
        // **************
        // VARIABLES
        // **************
		public const int NMaxZon = 9;
		public const int NMaxNiv = 12;

		/// <summary>
		/// Sized by AmbN, so the valid indices run from AmbEjeCalle (0) through AmbSane (14).
		/// </summary>
		public static string[] filtro_str = new string[(int)AmbitsTra.AmbN];
		public static string[] ftclass = new string[(int)AmbitsTra.AmbN];
		public static string[] tto_gdb = new string[(int)TiposTto.TtoCustom]; //Nombres de los tratamientos de limpieza en GDB
		public static string[] ambs_gdb = new string[(int)AmbitsTra.AmbN]; //Nombres de los ámbitos de limpieza en GDB
		/// <summary>
		/// Short treatment prefixes. Each one matches the suffix of the Parametros fields for the
		/// same treatment; for example, TtoBaldMecCalz maps to "BalMC", which matches ttoBalMC and
		/// vdespBalMC.
		/// </summary>
		public static string[] preftto_gdb = new string[(int)TiposTto.TtoCustom];
		/// <summary>
		/// simb_tto and nombre_simblimp_vsm share the same 22 positions, so entry i of one pairs
		/// with entry i of the other; for example, index 3 holds Atributos.atr_pape and
		/// "Papeleras".
		/// </summary>
		public static string[] simb_tto = new string[22];
		public static string[] nombre_simblimp_vsm = new string[22];
		/// <summary>
		/// Per-treatment times and travel speeds, stored as double but filled from int fields of
		/// Parametros by inicia_tiempos; they hold 0 until that method runs.
		/// </summary>
		public static double[] tiempos_tto = new double[(int)TiposTto.TtoCustom];
		public static double[] v_desplazamiento = new double[(int)TiposTto.TtoCustom];

		/// <summary>
		/// Display texts for the treatment and ambit enums, filled by rellena_matrs.
		/// </summary>
		public static string[] tipos_tto_str = new string[(int)TiposTto.TtoCustom];
		public static string[] ambits_tra_str = new string[(int)AmbitsTra.AmbN];

        // **************
        // CLASES
        // **************
       
        #region Parametros
		public struct Parametros
		{
			/// <summary>
			/// Every member is a static int starting at 0 except umbral_reco, which is a double.
			/// They are grouped as maximum (M) and minimum (m) pairs plus a chosen value. Comun and
			/// inicia_tiempos read them by copying, so they must be set before those reads happen.
			/// </summary>
			public static int t_ttoM=0, t_ttom=0;			//Tiempo de limpieza máximo y mínimo
			public static int v_despM=0, v_despm=0;		//Velocidad desplazamiento máximo y mínimo
			public static int t_cardescM=0, t_cardescm=0;	//Tiempo de descarga máximo y mínimo
			/// <summary>
			/// t_cardesc, t_desp, t_conv, t_descanso and h_inicio are the single chosen values that
			/// Comun copies into its time fields when it is constructed.
			/// </summary>
			public static int t_cardesc=0;
			public static int t_despM=0, t_despm=0;		//Tiempo de desplazamiento máximo y mínimo
			public static int t_desp=0;
			public static int t_convM=0, t_convm=0;		//Tiempo de convocatoria máximo y mínimo
			public static int t_conv=0;
			public static int t_descansoM=0, t_descansom=0;	//Tiempo de descanso máximo y mínimo
			public static int t_descanso=0;
			public static int h_inicio=0;					//Hora de inicio de las tareas
			/// <summary>
			/// The street-width values follow the same maximum, minimum and chosen-value pattern as
			/// the times.
			/// </summary>
			public static int ancho_viaM=0, ancho_viam=0, ancho_via=0;	//Ancho de vía y calzada máximo y mínimo

			/// <summary>
			/// One time per treatment here and one travel speed per treatment below. The names
			/// carry the preftto_gdb prefixes, and inicia_tiempos maps them into tiempos_tto and
			/// v_desplazamiento.
			/// </summary>
			public static int ttoBarMan=0, ttoBarManMant=0, ttoBarMMot=0, 
				ttoBarMC=0, ttoBarMAP=0, ttoBarMix=0, ttoBalMan=0, ttoBalMC=0, ttoBalMAP=0,
				ttoBalMix=0, ttoBL=0, ttoCH=0, ttoVPap=0, ttoLPap=0, ttoLC=0, ttoLZI=0,
				ttoLPip=0, ttoLS=0;

			public static int vdespBarMan=0, vdespBarManMant=0, vdespBarMMot=0,
				vdespBarMC=0, vdespBarMAP=0, vdespBarMix=0, vdespBalMan=0, vdespBalMC=0, vdespBalMAP=0,
				vdespBalMix=0, vdespBL=0, vdespCH=0, vdespVPap=0, vdespLPap=0, vdespLC=0, vdespLZI=0,
				vdespLPip=0, vdespLS=0;

			/// <summary>
			/// umbral_reco is the only double in Parametros, and none of the methods in this class
			/// read it.
			/// </summary>
			public static double umbral_reco=0;
		}
        #endregion Parametros

        #region Campos
		/// <summary>
		/// Static strings that start as null; no method in this class reads or writes them.
		/// </summary>
		public struct Campos
		{
			//Para la consulta con que se averigua qué entidad dpende de una bandera limp_mec
			public static string consulta_entidad;
			public static string consulta_mecan;
		}
        #endregion Campos

        #region Capas
		/// <summary>
		/// Names of the main layers of the street model; each is null until assigned.
		/// </summary>
		public struct Capas
		{
			//Capas principales del modelo de viario con que se trabaja
			public static string ftclass_niveles; //Diferencia entre suelos
			public static string ftclass_cont; //Restricciones de circulación (acceso a peatonales)
			public static string ftclass_mobi; //Obstáculos móbiles
			public static string ftclass_limp_mec; //Para indicar las zonas a mecanizar
			public static string ftclass_instala; //Instalaciones (camión de salida, lugar de descarga)
		}
        #endregion Capas

        #region Ambits
		/// <summary>
		/// Values 0 to 14 are contiguous and index the ambit arrays. AmbN (15) is both the count
		/// and the array length, and AmbNoDef (-1) marks an undefined ambit that must not be used
		/// as an index.
		/// </summary>
		public enum AmbitsTra
		{
			AmbNoDef = -1, AmbEjeCalle=0, AmbBordLibreMec=1, AmbBordLibreNoMec=2, AmbBordAparc=3, AmbAceMec=4, AmbAceNoMec=5,
			AmbCallePeatMec=6, AmbCallePeatNoMec=7, AmbBordHojaMec=8, AmbBordHojaNoMec=9, AmbConte=10, AmbPape=11,
			AmbZInf=12, AmbPipi=13, AmbSane=14, AmbN=15
		};
        #endregion Ambits

        #region Tipos de tratamiento
		/// <summary>
		/// Real treatments run from 0 to 17 and index the treatment arrays, whose length is
		/// TtoCustom (18). TtoCustom and TtoN (19) therefore have no slot, and TtoNoDef (-1) must
		/// not be used as an index.
		/// </summary>
		public enum TiposTto
		{
			TtoNoDef = -1,
			/// <summary>
			/// These numeric values are fixed positions in every treatment array, so reordering or
			/// renumbering members shifts the data written by all the fill methods.
			/// </summary>
			TtoBarrMan = 0, TtoBarrMant=1, TtoBarrMot=2, TtoBarrMecCalz = 3, TtoBarrMecAcYCalzP=4, 
			TtoBarrMixAcYCalz = 5, TtoBaldMan = 6, TtoBaldMecCalz = 7,
			TtoBaldMecAcYCalzP=8, TtoBaldMixAcYCalz = 9, TtoFregMecAcYCalzP=10, TtoCaidaHoja=11, TtoPapeVaci=12,
			TtoPapeLimp=13, TtoLimpCont=14, TtoLimpZInf=15, TtoLimpPipi=16, TtoLimpSane=17,
			TtoCustom = 18, 
			TtoN=19
		};
        #endregion Tipos de tratamiento

        #region Atributos
		/// <summary>
		/// Attribute values that rellena_simb_tiptto copies into simb_tto. Each is null until
		/// assigned, and a null copied at that moment stays null in the array.
		/// </summary>
		public struct Atributos
		{
			public static string atr_bord; //Bordillo
			public static string atr_aparc;
			public static string atr_acera;
			public static string atr_peat;
			public static string atr_hoja;
			public static string atr_esca;
			public static string atr_fuent;
			public static string atr_infan;
			public static string atr_pape;
			public static string atr_paso_niv;
			public static string atr_pipi;
			public static string atr_sane;
			public static string atr_terri;
			public static string atr_ocio;
			public static string atr_org_ofi;
			public static string atr_parq;
			public static string atr_park;
			public static string atr_play;
			public static string atr_polid;
			public static string atr_turis;
			public static string atr_solar;
			public static string atr_suelo;
		}
        #endregion Atributos

        #region Funciones

        /// <summary>
        /// Fills all 18 slots of tto_gdb with the treatment names used in the geodatabase. Only
        /// string constants are involved, so it can run at any time, and repeated calls simply
        /// overwrite.
        /// </summary>
        public static void rellena_tto_gdb()
		{
			tto_gdb[(int) TiposTto.TtoBarrMan] = "Barrido_manual";
            tto_gdb[(int)TiposTto.TtoBarrMant] = "Barrido_manual_mantenimiento";
            tto_gdb[(int)TiposTto.TtoBarrMot] = "Barrido_manual_motorizado";
            tto_gdb[ (int) TiposTto.TtoBarrMecCalz] = "Barrido_mecanico_calzadas";
            tto_gdb[ (int) TiposTto.TtoBarrMecAcYCalzP] = "Barrido_mecanico_aceras_peatonales";
			tto_gdb[ (int) TiposTto.TtoBarrMixAcYCalz] = "Barrido_mixto";
            tto_gdb[ (int)TiposTto.TtoBaldMan] = "Baldeo_manual";
            tto_gdb[ (int) TiposTto.TtoBaldMecCalz] = "Baldeo_mecanico_calzadas";
             tto_gdb[ (int) TiposTto.TtoBaldMecAcYCalzP] = "Baldeo_mecanico_aceras_peatonales";
			tto_gdb[ (int) TiposTto.TtoBaldMixAcYCalz] = "Baldeo_mixto";
			// TtoFregMecAcYCalzP maps to "Brigada_limpieza" here, to the prefix "BL" in
			// rellena_preftto_gdb, and to the mechanical scrubbing label in rellena_matrs.
			tto_gdb[ (int) TiposTto.TtoFregMecAcYCalzP] = "Brigada_limpieza";
			tto_gdb[ (int) TiposTto.TtoCaidaHoja] = "Caida_hoja";
			tto_gdb[ (int) TiposTto.TtoPapeVaci] = "Vaciado_papeleras";
			tto_gdb[ (int) TiposTto.TtoPapeLimp] = "Limpieza_papeleras";
			tto_gdb[ (int) TiposTto.TtoLimpCont] = "Limpieza_contenedores";
			tto_gdb[ (int) TiposTto.TtoLimpZInf] = "Limpieza_zonas_infantiles";
			tto_gdb[ (int) TiposTto.TtoLimpPipi] = "Limpieza_pipicanes";
			tto_gdb[ (int) TiposTto.TtoLimpSane] = "Limpieza_sanecanes";
		}

		/// <summary>
		/// Fills the 15 ambit slots of ambs_gdb with short geodatabase codes, for example
		/// AmbBordAparc (3) becomes "BordBndApar"; the last five use full words such as
		/// "Papeleras".
		/// </summary>
		public static void rellena_amb_gdb()
		{
			ambs_gdb[(int) AmbitsTra.AmbEjeCalle] = "EjCal";
			ambs_gdb[(int) AmbitsTra.AmbBordLibreMec] = "BordLibM";
			ambs_gdb[(int) AmbitsTra.AmbBordLibreNoMec] = "BordLibNM";
			ambs_gdb[(int) AmbitsTra.AmbBordAparc] = "BordBndApar";
			ambs_gdb[(int) AmbitsTra.AmbAceMec] = "AceM";
			ambs_gdb[(int) AmbitsTra.AmbAceNoMec] = "AceNM";
			ambs_gdb[(int) AmbitsTra.AmbCallePeatMec] = "PeatM";
			ambs_gdb[(int) AmbitsTra.AmbCallePeatNoMec] = "PeatNM";
			ambs_gdb[(int) AmbitsTra.AmbBordHojaMec] = "CaiHojM";
			ambs_gdb[(int) AmbitsTra.AmbBordHojaNoMec] = "CaiHojNM";
			ambs_gdb[(int) AmbitsTra.AmbConte] = "Contenerización";
			ambs_gdb[(int) AmbitsTra.AmbPape] = "Papeleras";
			ambs_gdb[(int) AmbitsTra.AmbZInf] = "ZonasInfantiles";
			ambs_gdb[(int) AmbitsTra.AmbPipi] = "Pipicanes";
			ambs_gdb[(int) AmbitsTra.AmbSane] = "Sanecanes";
		}

		/// <summary>
		/// Fills the 18 prefix slots. These strings match the Parametros field suffixes, so adding
		/// a treatment needs a prefix here, a time field and a speed field in Parametros, and a
		/// line in inicia_tiempos.
		/// </summary>
		public static void rellena_preftto_gdb()
		{
			preftto_gdb[(int) TiposTto.TtoBarrMan] = "BarMan";
			preftto_gdb[(int) TiposTto.TtoBarrMant] = "BarManMant";
			preftto_gdb[(int) TiposTto.TtoBarrMot] = "BarMMot";
			preftto_gdb[(int) TiposTto.TtoBarrMecCalz] = "BarMC";
			preftto_gdb[(int) TiposTto.TtoBarrMecAcYCalzP] = "BarMAP";
			preftto_gdb[(int) TiposTto.TtoBarrMixAcYCalz] = "BarMix";
			preftto_gdb[(int) TiposTto.TtoBaldMan] = "BalMan";
			preftto_gdb[(int) TiposTto.TtoBaldMecCalz] = "BalMC";
			preftto_gdb[(int) TiposTto.TtoBaldMecAcYCalzP] = "BalMAP";
			preftto_gdb[(int) TiposTto.TtoBaldMixAcYCalz] = "BalMix";
			preftto_gdb[(int) TiposTto.TtoFregMecAcYCalzP] = "BL";
			preftto_gdb[(int) TiposTto.TtoCaidaHoja] = "CH";
			preftto_gdb[(int) TiposTto.TtoPapeVaci] = "VPap";
			preftto_gdb[(int) TiposTto.TtoPapeLimp] = "LPap";
			preftto_gdb[(int) TiposTto.TtoLimpCont] = "LC";
			preftto_gdb[(int) TiposTto.TtoLimpZInf] = "LZI";
			preftto_gdb[(int) TiposTto.TtoLimpPipi] = "LPip";
			preftto_gdb[(int) TiposTto.TtoLimpSane] = "LS";
		}

		/// <summary>
		/// Copies the current Atributos values into the 22 slots, in the same order as
		/// nombre_simblimp_vsm. Assigning a new string to an Atributos field later does not change
		/// the array until this method runs again.
		/// </summary>
		public static void rellena_simb_tiptto()
		{
			simb_tto[0] = LimpiezaDef.Atributos.atr_esca;
            simb_tto[1] = LimpiezaDef.Atributos.atr_fuent;
            simb_tto[2] = LimpiezaDef.Atributos.atr_infan;
            simb_tto[3] = LimpiezaDef.Atributos.atr_pape;
            simb_tto[4] = LimpiezaDef.Atributos.atr_paso_niv;
            simb_tto[5] = LimpiezaDef.Atributos.atr_pipi;
            simb_tto[6] = LimpiezaDef.Atributos.atr_sane;
            simb_tto[7] = LimpiezaDef.Atributos.atr_acera;
            simb_tto[8] = LimpiezaDef.Atributos.atr_aparc;
            simb_tto[9] = LimpiezaDef.Atributos.atr_bord;
            simb_tto[10] = LimpiezaDef.Atributos.atr_hoja;
            simb_tto[11] = LimpiezaDef.Atributos.atr_peat;
            simb_tto[12] = LimpiezaDef.Atributos.atr_terri;
            simb_tto[13] = LimpiezaDef.Atributos.atr_ocio;
            simb_tto[14] = LimpiezaDef.Atributos.atr_org_ofi;
            simb_tto[15] = LimpiezaDef.Atributos.atr_parq;
            simb_tto[16] = LimpiezaDef.Atributos.atr_park;
            simb_tto[17] = LimpiezaDef.Atributos.atr_play;
            simb_tto[18] = LimpiezaDef.Atributos.atr_polid;
            simb_tto[19] = LimpiezaDef.Atributos.atr_turis;
            simb_tto[20] = LimpiezaDef.Atributos.atr_solar;
            simb_tto[21] = LimpiezaDef.Atributos.atr_suelo;
         }

		/// <summary>
		/// Fills the 22 display names that pair by index with simb_tto, for example index 0
		/// "escaleras" with atr_esca and index 21 "Uso suelo" with atr_suelo; this order must match
		/// rellena_simb_tiptto.
		/// </summary>
		public static void rellena_simblimp_vsm()
		{
			nombre_simblimp_vsm[0] = "escaleras";
			nombre_simblimp_vsm[1] = "Fuentes";
			nombre_simblimp_vsm[2] = "Juegos infantiles";
            nombre_simblimp_vsm[3] = "Papeleras";
            nombre_simblimp_vsm[4] = "Paso a distinto nivel";
            nombre_simblimp_vsm[5] = "Pipicans";
            nombre_simblimp_vsm[6] = "Sanecans";
            nombre_simblimp_vsm[7] = "Aceras";
            nombre_simblimp_vsm[8] = "Aparcamiento";
            nombre_simblimp_vsm[9] = "Bordillo libre";
            nombre_simblimp_vsm[10] = "Caida Hoja";
            nombre_simblimp_vsm[11] = "Peatonal";
            nombre_simblimp_vsm[12] = "areas terrizas";
            nombre_simblimp_vsm[13] = "Ocio";
            nombre_simblimp_vsm[14] = "Organismos oficiales";
            nombre_simblimp_vsm[15] = "Parques";
            nombre_simblimp_vsm[16] = "Parquin";
            nombre_simblimp_vsm[17] = "Playa";
            nombre_simblimp_vsm[18] = "Polideportivo";
            nombre_simblimp_vsm[19] = "Puntos de interes turistico";
            nombre_simblimp_vsm[20] = "Solares";
            nombre_simblimp_vsm[21] = "Uso suelo";
		}

		/// <summary>
		/// Copies each treatment's time and travel speed from Parametros into the two double
		/// arrays, converting int to double. If ttoBarMC is 40 when this runs, tiempos_tto[3]
		/// becomes 40.0, and a later change to ttoBarMC leaves it at 40.0.
		/// </summary>
		public static void inicia_tiempos()
		{
			tiempos_tto[(int) TiposTto.TtoBarrMan] = Parametros.ttoBarMan;
			tiempos_tto[(int) TiposTto.TtoBarrMant] = Parametros.ttoBarManMant;
			tiempos_tto[(int) TiposTto.TtoBarrMot] = Parametros.ttoBarMMot;
			tiempos_tto[(int) TiposTto.TtoBarrMecCalz] = Parametros.ttoBarMC;
			tiempos_tto[(int) TiposTto.TtoBarrMecAcYCalzP] = Parametros.ttoBarMAP;
			tiempos_tto[(int) TiposTto.TtoBarrMixAcYCalz] = Parametros.ttoBarMix;
			tiempos_tto[(int) TiposTto.TtoBaldMan] = Parametros.ttoBalMan;
			tiempos_tto[(int) TiposTto.TtoBaldMecCalz] = Parametros.ttoBalMC;
			tiempos_tto[(int) TiposTto.TtoBaldMecAcYCalzP] = Parametros.ttoBalMAP;
			tiempos_tto[(int) TiposTto.TtoBaldMixAcYCalz] = Parametros.ttoBalMix;
			tiempos_tto[(int) TiposTto.TtoFregMecAcYCalzP] = Parametros.ttoBL;
			tiempos_tto[(int) TiposTto.TtoCaidaHoja] = Parametros.ttoCH;
			tiempos_tto[(int) TiposTto.TtoPapeVaci] = Parametros.ttoVPap;
			tiempos_tto[(int) TiposTto.TtoPapeLimp] = Parametros.ttoLPap;
			tiempos_tto[(int) TiposTto.TtoLimpCont] = Parametros.ttoLC;
			tiempos_tto[(int) TiposTto.TtoLimpZInf] = Parametros.ttoLZI;
			tiempos_tto[(int) TiposTto.TtoLimpPipi] = Parametros.ttoLPip;
			tiempos_tto[(int) TiposTto.TtoLimpSane] = Parametros.ttoLS;

			// Speeds use the same treatment indices as the times above, so tiempos_tto[i] and
			// v_desplazamiento[i] describe the same treatment.
			v_desplazamiento[(int) TiposTto.TtoBarrMan] = Parametros.vdespBarMan;
			v_desplazamiento[(int) TiposTto.TtoBarrMant] = Parametros.vdespBarManMant;
			v_desplazamiento[(int) TiposTto.TtoBarrMot] = Parametros.vdespBarMMot;
			v_desplazamiento[(int) TiposTto.TtoBarrMecCalz] = Parametros.vdespBarMC;
			v_desplazamiento[(int) TiposTto.TtoBarrMecAcYCalzP] = Parametros.vdespBarMAP;
			v_desplazamiento[(int) TiposTto.TtoBarrMixAcYCalz] = Parametros.vdespBarMix;
			v_desplazamiento[(int) TiposTto.TtoBaldMan] = Parametros.vdespBalMan;
			v_desplazamiento[(int) TiposTto.TtoBaldMecCalz] = Parametros.vdespBalMC;
			v_desplazamiento[(int) TiposTto.TtoBaldMecAcYCalzP] = Parametros.vdespBalMAP;
			v_desplazamiento[(int) TiposTto.TtoBaldMixAcYCalz] = Parametros.vdespBalMix;
			v_desplazamiento[(int) TiposTto.TtoFregMecAcYCalzP] = Parametros.vdespBL;
			v_desplazamiento[(int) TiposTto.TtoCaidaHoja] = Parametros.vdespCH;
			v_desplazamiento[(int) TiposTto.TtoPapeVaci] = Parametros.vdespVPap;
			v_desplazamiento[(int) TiposTto.TtoPapeLimp] = Parametros.vdespLPap;
			v_desplazamiento[(int) TiposTto.TtoLimpCont] = Parametros.vdespLC;
			v_desplazamiento[(int) TiposTto.TtoLimpZInf] = Parametros.vdespLZI;
			v_desplazamiento[(int) TiposTto.TtoLimpPipi] = Parametros.vdespLPip;
			v_desplazamiento[(int) TiposTto.TtoLimpSane] = Parametros.vdespLS;
		}

		/// <summary>
		/// Fills the user-facing texts for all 18 treatments and all 15 ambits. Indices follow the
		/// enums, so tipos_tto_str[(int)t] is the label for treatment t.
		/// </summary>
		public static void rellena_matrs()
		{
			tipos_tto_str[(int) TiposTto.TtoBarrMan] = "Barrido manual";
			tipos_tto_str[(int) TiposTto.TtoBarrMant] = "Barrido manual de mantenimiento";
			tipos_tto_str[(int) TiposTto.TtoBarrMot] = "Barrido manual motorizado";
			tipos_tto_str[(int) TiposTto.TtoBarrMecCalz] = "Barrido mecánico de calzadas";
			tipos_tto_str[(int) TiposTto.TtoBarrMecAcYCalzP] = "Barrido mecánico de aceras y calzadas peatonales";
			tipos_tto_str[(int) TiposTto.TtoBarrMixAcYCalz] = "Barrido mixto de aceras y calzadas";
			tipos_tto_str[(int) TiposTto.TtoBaldMan] = "Baldeo manual";
			tipos_tto_str[(int) TiposTto.TtoBaldMecCalz] = "Baldeo mecánico de calzadas";
			tipos_tto_str[(int) TiposTto.TtoBaldMecAcYCalzP] = "Baldeo mecánico de aceras y calzadas peatonales";
			tipos_tto_str[(int) TiposTto.TtoBaldMixAcYCalz] = "Baldeo mixto de aceras y calzadas";
			tipos_tto_str[(int) TiposTto.TtoFregMecAcYCalzP] = "Fregado mecánico de aceras y calzadas peatonales";
			tipos_tto_str[(int) TiposTto.TtoCaidaHoja] = "Caída de la hoja";
			tipos_tto_str[(int) TiposTto.TtoPapeVaci] = "Vaciado de papeleras";
			tipos_tto_str[(int) TiposTto.TtoPapeLimp] = "Limpieza de papeleras";
			tipos_tto_str[(int) TiposTto.TtoLimpCont] = "Limpieza de ubicación de contenedores";
			tipos_tto_str[(int) TiposTto.TtoLimpZInf] = "Limpieza de zonas infantiles";
			tipos_tto_str[(int) TiposTto.TtoLimpPipi] = "Limpieza de pipicanes";
			tipos_tto_str[(int) TiposTto.TtoLimpSane] = "Limpieza y reposición de sanecanes";

			// Ambit labels are indexed by AmbitsTra in the same order as ambs_gdb; for example,
			// index 11 is "Papeleras" in both arrays.
			ambits_tra_str[(int) LimpiezaDef.AmbitsTra.AmbEjeCalle] = "Ejes de calle";
			ambits_tra_str[(int) LimpiezaDef.AmbitsTra.AmbBordLibreMec] = "Bordillos libres de aparcamiento mec.";
			ambits_tra_str[(int) LimpiezaDef.AmbitsTra.AmbBordLibreNoMec] = "Bordillos libres de aparcamiento no mec.";
			ambits_tra_str[(int) LimpiezaDef.AmbitsTra.AmbBordAparc] = "Bordillos con banda de aparcamiento";
			ambits_tra_str[(int) LimpiezaDef.AmbitsTra.AmbAceMec] = "Aceras mecanizables";
			ambits_tra_str[(int) LimpiezaDef.AmbitsTra.AmbAceNoMec] = "Aceras no mecanizables";
			ambits_tra_str[(int) LimpiezaDef.AmbitsTra.AmbCallePeatMec] = "Calles peatonales mecanizables";
			ambits_tra_str[(int) LimpiezaDef.AmbitsTra.AmbCallePeatNoMec] = "Calles peatonales no mecanizables";
			ambits_tra_str[(int) LimpiezaDef.AmbitsTra.AmbBordHojaMec] = "Bordillos con caída de hoja mecanizables";
			ambits_tra_str[(int) LimpiezaDef.AmbitsTra.AmbBordHojaNoMec] = "Bordillos con caída de hoja no mecanizables";
			ambits_tra_str[(int) LimpiezaDef.AmbitsTra.AmbConte] = "Puntos de contenerización";
			ambits_tra_str[(int) LimpiezaDef.AmbitsTra.AmbPape] = "Papeleras";
			ambits_tra_str[(int) LimpiezaDef.AmbitsTra.AmbZInf] = "Zonas infantiles";
			ambits_tra_str[(int) LimpiezaDef.AmbitsTra.AmbPipi] = "Pipicanes";
			ambits_tra_str[(int) LimpiezaDef.AmbitsTra.AmbSane] = "Sanecanes";
		}
        #endregion Funciones 
    }
}
