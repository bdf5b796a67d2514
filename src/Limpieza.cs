/*
 * Holds the parameters of a cleaning run and, when constructed, fills three tables indexed by
 * treatment type (tipo_tto). ambs_val lists, for each type, the accepted combinations of ambits.
 * rest_circ marks the types with circulation restriction, and t_carg_desc marks those with loading
 * and unloading. dame_amb reads ambs_val to give one flag per ambit for a type, and EjecutaLimp
 * reads tipo_tto, rest_circ and the numeric fields to build its switch string.
 */
using ESRI.ArcGIS.Geometry;

namespace OliviaAddIn
{
    // Clase de los parametros de limpieza
    public class Limpieza : Comun
    {
        /// <summary>
        /// Each entry holds one treatment type's accepted ambit combinations, n_ops of them in
        /// ambs_ops. In every entry built here n_ops equals ambs_ops.Length, and dame_amb walks the
        /// list by n_ops.
        /// </summary>
        public struct AmbsVal
        {
            public int n_ops;
            public AmbsValOps[] ambs_ops;
        }
        /// <summary>
        /// One combination: ambs[i] is true when ambit i, a LimpiezaDef.AmbitsTra index, belongs to
        /// it.
        /// </summary>
        public struct AmbsValOps
        {
            public bool[] ambs;
        }

        // Propiedades con valores restrincción circulación y cargas/descargas
        public bool[] rest_circ,t_carg_desc;

        // Lista de ambientes seleccionados
        public bool[] amb_tra_sel = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];

        // Propiedades con los valores posibles de ambientes
        public AmbsVal[] ambs_val;

        // Propiedades de la selección de niveles
        public string text_selec_nive = "Capa de niveles";
        /// <summary>
        /// This starts null and text_niv starts empty; nothing in this class assigns either.
        /// </summary>
        public IGeometry geom_niveles = null;
        public string text_niv = "";

        // Propiedades específicas para limpieza
        public int tipo_tto = -1;
        /// <summary>
        /// Defaults come from LimpiezaDef.Parametros. tipo_tto starts at -1, which
        /// EjecutaLimp.configura_ops_geo rejects and which dame_amb cannot take as an index.
        /// </summary>
        public double ancho_via = LimpiezaDef.Parametros.ancho_via;
        public double t_tto = 5;
        /// <summary>
        /// uds_t_tto -1 and v_despl 0 go unchanged into the /u_tto and /v_despl switches built by
        /// EjecutaLimp.
        /// </summary>
        public int uds_t_tto = -1;
        public double v_despl = 0;
        public double umbral_basura = LimpiezaDef.Parametros.umbral_reco;
        public bool umbral_reco_conten = false;

        /// <summary>
        /// The three tables are independent, so the order of these calls does not matter. Each
        /// table is a new array per instance, so editing one Limpieza's tables leaves other
        /// instances unchanged.
        /// </summary>
        public Limpieza()
        {
            inicia_matr_amb();
            inicia_matr_restr();
            inicia_matr_carg_desc();
        }
        /// <summary>
        /// Collapses treatment tto's combinations into one flag per ambit: ambit i is true if any
        /// combination includes it. Example, tto 5: the combinations {3,5}, {3,4,5}, {1,3,5} and
        /// {1,3,4,5} give true at 1, 3, 4 and 5. tto is not range-checked, so -1 or a value of TtoN
        /// or more throws IndexOutOfRangeException.
        /// </summary>
        public bool[] dame_amb(int tto)
        {
            // This is a new array with every flag false, so an ambit that no combination contains
            // stays false.
            bool[] ctrl_amb = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            bool ctrl_ele;
            int j;

            for (int i=0; i < (int)LimpiezaDef.AmbitsTra.AmbN; i++)
            {
                ctrl_ele = false;
                j = 0;
                // The loop stops at the first combination that holds ambit i, since later
                // combinations cannot change the result.
                while (j < ambs_val[tto].n_ops && !ctrl_ele)
                {
                    if (ambs_val[tto].ambs_ops[j].ambs[i])
                    {
                        ctrl_amb[i] = ctrl_ele = true;
                    }
                    ++j;
                }
            }

            return ctrl_amb;
        }
        private void inicia_matr_restr()
        {
            // Types not listed stay false, the bool default. Indexes up to 17 are written, so TtoN
            // must be at least 18 or the constructor throws.
            rest_circ = new bool[(int)LimpiezaDef.TiposTto.TtoN];
            rest_circ[3] = true;
            rest_circ[5] = true;
            rest_circ[7] = true;
            rest_circ[9] = true;
            rest_circ[11] = true;
            rest_circ[12] = true;
            rest_circ[13] = true;
            rest_circ[14] = true;
            rest_circ[15] = true;
            rest_circ[16] = true;
            rest_circ[17] = true;
        }
        private void inicia_matr_amb()
        {
            // Entries 0 to 18 are filled and ambit indexes up to 14 are used, so TtoN must be at
            // least 19 and AmbN at least 15 or construction throws. Any type above 18 keeps n_ops
            // 0, so dame_amb returns all false for it.
            ambs_val = new AmbsVal[(int)LimpiezaDef.TiposTto.TtoN];

            //1_REPARTO
            ambs_val[0].n_ops = 1;
            // n_ops sets the size of ambs_ops. Each combination then needs its own AmbN-long array
            // before flags are set, because a struct in the new array starts with ambs null.
            ambs_val[0].ambs_ops = new AmbsValOps[ambs_val[0].n_ops];
            ambs_val[0].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[0].ambs_ops[0].ambs[4] = true;
            ambs_val[0].ambs_ops[0].ambs[5] = true;
            ambs_val[0].ambs_ops[0].ambs[6] = true;
            ambs_val[0].ambs_ops[0].ambs[7] = true;

            //2_REPARTO MOTO
            ambs_val[1].n_ops = 1;
            ambs_val[1].ambs_ops = new AmbsValOps[ambs_val[1].n_ops];
            ambs_val[1].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            // Type 1 holds type 0's array itself, so both report ambits 4 to 7, and a change to
            // either entry's flags shows in both.
            ambs_val[1].ambs_ops[0].ambs = ambs_val[0].ambs_ops[0].ambs;

            //3_REPARTO A PIE
            ambs_val[2].n_ops = 1;
            ambs_val[2].ambs_ops = new AmbsValOps[ambs_val[2].n_ops];
            ambs_val[2].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[2].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            // Type 2 has its own array with the same ambits as type 0.
            ambs_val[2].ambs_ops[0].ambs[4] = true;
            ambs_val[2].ambs_ops[0].ambs[5] = true;
            ambs_val[2].ambs_ops[0].ambs[6] = true;
            ambs_val[2].ambs_ops[0].ambs[7] = true;

            //4_FREGADORA COCHE
            ambs_val[3].n_ops = 1;
            ambs_val[3].ambs_ops = new AmbsValOps[ambs_val[3].n_ops];
            ambs_val[3].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            // A single ambit, 1, so dame_amb(3) is true only there.
            ambs_val[3].ambs_ops[0].ambs[1] = true;

            //5_FREGADORA A PIE
            ambs_val[4].n_ops = 1;
            ambs_val[4].ambs_ops = new AmbsValOps[ambs_val[4].n_ops];
            ambs_val[4].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[4].ambs_ops[0].ambs[4] = true;
            ambs_val[4].ambs_ops[0].ambs[6] = true;

            //6_BARRIDO MANUAL
            ambs_val[5].n_ops = 4;
            // All four combinations contain ambits 3 and 5; they differ by adding ambit 4, ambit 1
            // or both.
            ambs_val[5].ambs_ops = new AmbsValOps[ambs_val[5].n_ops];
            ambs_val[5].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[5].ambs_ops[0].ambs[3] = true;
            ambs_val[5].ambs_ops[0].ambs[5] = true;
            ambs_val[5].ambs_ops[1].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[5].ambs_ops[1].ambs[3] = true;
            ambs_val[5].ambs_ops[1].ambs[4] = true;
            ambs_val[5].ambs_ops[1].ambs[5] = true;
            ambs_val[5].ambs_ops[2].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[5].ambs_ops[2].ambs[3] = true;
            ambs_val[5].ambs_ops[2].ambs[1] = true;
            ambs_val[5].ambs_ops[2].ambs[5] = true;
            ambs_val[5].ambs_ops[3].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[5].ambs_ops[3].ambs[3] = true;
            ambs_val[5].ambs_ops[3].ambs[1] = true;
            ambs_val[5].ambs_ops[3].ambs[4] = true;
            ambs_val[5].ambs_ops[3].ambs[5] = true;

            //7_BARRIDAPIE PRIMERA
            ambs_val[6].n_ops = 1;
            ambs_val[6].ambs_ops = new AmbsValOps[ambs_val[6].n_ops];
            ambs_val[6].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[6].ambs_ops[0].ambs[4] = true;
            ambs_val[6].ambs_ops[0].ambs[6] = true;

            //8_BARRIDAPIE COMPAÑERO
            ambs_val[7].n_ops = 2;
            // Two disjoint combinations, {1,3} and {0}, so dame_amb(7) yields ambits 0, 1 and 3.
            ambs_val[7].ambs_ops = new AmbsValOps[ambs_val[7].n_ops];
            ambs_val[7].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[7].ambs_ops[0].ambs[3] = true;
            ambs_val[7].ambs_ops[0].ambs[1] = true;
            ambs_val[7].ambs_ops[1].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[7].ambs_ops[1].ambs[0] = true;


            // 9._Barrido máquina
            ambs_val[8].n_ops = 1;
            ambs_val[8].ambs_ops = new AmbsValOps[ambs_val[8].n_ops];
            ambs_val[8].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[8].ambs_ops[0].ambs[4] = true;
            ambs_val[8].ambs_ops[0].ambs[6] = true;
            
            // 10._Baldeo hidrante
            ambs_val[9].n_ops = 4;
            // These are the same four combinations as type 5, but in separate arrays, so either
            // type can be edited alone.
            ambs_val[9].ambs_ops = new AmbsValOps[ambs_val[9].n_ops];
            ambs_val[9].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[9].ambs_ops[0].ambs[3] = true;
            ambs_val[9].ambs_ops[0].ambs[5] = true;
            ambs_val[9].ambs_ops[1].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[9].ambs_ops[1].ambs[3] = true;
            ambs_val[9].ambs_ops[1].ambs[4] = true;
            ambs_val[9].ambs_ops[1].ambs[5] = true;
            ambs_val[9].ambs_ops[2].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[9].ambs_ops[2].ambs[3] = true;
            ambs_val[9].ambs_ops[2].ambs[1] = true;
            ambs_val[9].ambs_ops[2].ambs[5] = true;
            ambs_val[9].ambs_ops[3].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[9].ambs_ops[3].ambs[3] = true;
            ambs_val[9].ambs_ops[3].ambs[1] = true;
            ambs_val[9].ambs_ops[3].ambs[4] = true;
            ambs_val[9].ambs_ops[3].ambs[5] = true;

            // 11. Baldeo Hidrante A pie
            ambs_val[10].n_ops = 1;
            ambs_val[10].ambs_ops = new AmbsValOps[ambs_val[10].n_ops];
            ambs_val[10].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[10].ambs_ops[0].ambs[4] = true;
            ambs_val[10].ambs_ops[0].ambs[6] = true;

            // 12. Vaciado papelera
            ambs_val[11].n_ops = 3;
            // Three combinations, {0}, {1,3,5} and {1,3,4,5}, so dame_amb(11) yields ambits 0, 1,
            // 3, 4 and 5.
            ambs_val[11].ambs_ops = new AmbsValOps[ambs_val[11].n_ops];
            ambs_val[11].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[11].ambs_ops[0].ambs[0] = true;
            ambs_val[11].ambs_ops[1].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[11].ambs_ops[1].ambs[3] = true;
            ambs_val[11].ambs_ops[1].ambs[1] = true;
            ambs_val[11].ambs_ops[1].ambs[5] = true;
            ambs_val[11].ambs_ops[2].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[11].ambs_ops[2].ambs[3] = true;
            ambs_val[11].ambs_ops[2].ambs[1] = true;
            ambs_val[11].ambs_ops[2].ambs[4] = true;
            ambs_val[11].ambs_ops[2].ambs[5] = true;

            // 13. Lavado pav
            ambs_val[12].n_ops = 1;
            ambs_val[12].ambs_ops = new AmbsValOps[ambs_val[12].n_ops];
            ambs_val[12].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            // Types 12 and 13 each allow only ambit 11, held in separate arrays.
            ambs_val[12].ambs_ops[0].ambs[11] = true;

            // 14. Baldeo
            ambs_val[13].n_ops = 1;
            ambs_val[13].ambs_ops = new AmbsValOps[ambs_val[13].n_ops];
            ambs_val[13].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[13].ambs_ops[0].ambs[11] = true;

            // 15. B2 fregado
            ambs_val[14].n_ops = 1;
            ambs_val[14].ambs_ops = new AmbsValOps[ambs_val[14].n_ops];
            ambs_val[14].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            // Types 14 to 17 each allow a single ambit: 10, 12, 13 and 14 in turn.
            ambs_val[14].ambs_ops[0].ambs[10] = true;

            // 16. I1 ZUM
            ambs_val[15].n_ops = 1;
            ambs_val[15].ambs_ops = new AmbsValOps[ambs_val[15].n_ops];
            ambs_val[15].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[15].ambs_ops[0].ambs[12] = true;

            // 17. V cap 2500 doble
            ambs_val[16].n_ops = 1;
            ambs_val[16].ambs_ops = new AmbsValOps[ambs_val[16].n_ops];
            ambs_val[16].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[16].ambs_ops[0].ambs[13] = true;

            // 18. V3 barrido colonias
            ambs_val[17].n_ops = 1;
            ambs_val[17].ambs_ops = new AmbsValOps[ambs_val[17].n_ops];
            ambs_val[17].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[17].ambs_ops[0].ambs[14] = true;

            // 19. Calle virtual
            ambs_val[18].n_ops = 3;
            // Together the three combinations cover ambits 0 through 14, so dame_amb(18) returns
            // true for every one of them.
            ambs_val[18].ambs_ops = new AmbsValOps[ambs_val[18].n_ops];
            ambs_val[18].ambs_ops[0].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[18].ambs_ops[0].ambs[1] = true;
            ambs_val[18].ambs_ops[0].ambs[2] = true;
            ambs_val[18].ambs_ops[0].ambs[3] = true;
            ambs_val[18].ambs_ops[0].ambs[4] = true;
            ambs_val[18].ambs_ops[0].ambs[5] = true;
            ambs_val[18].ambs_ops[0].ambs[6] = true;
            ambs_val[18].ambs_ops[0].ambs[7] = true;
            ambs_val[18].ambs_ops[0].ambs[8] = true;
            ambs_val[18].ambs_ops[0].ambs[9] = true;
            ambs_val[18].ambs_ops[1].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[18].ambs_ops[1].ambs[10] = true;
            ambs_val[18].ambs_ops[1].ambs[11] = true;
            ambs_val[18].ambs_ops[1].ambs[12] = true;
            ambs_val[18].ambs_ops[1].ambs[13] = true;
            ambs_val[18].ambs_ops[1].ambs[14] = true;
            ambs_val[18].ambs_ops[2].ambs = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            ambs_val[18].ambs_ops[2].ambs[0] = true;
        }
        private void inicia_matr_carg_desc()
        {
            // This is indexed by treatment type like rest_circ and needs TtoN of at least 19 for
            // index 18. Types 0, 1 and 12 to 17 are false; all the others are true.
            t_carg_desc = new bool[(int)LimpiezaDef.TiposTto.TtoN];
            t_carg_desc[0] = false;//"REPARTO";
            t_carg_desc[1] = false;//"REPARTO_MOTO";
            t_carg_desc[2] = true;//"REPARTO_A_PIE";
            t_carg_desc[3] = true;//"FREGADORA_COCHE";
            t_carg_desc[4] = true;//"FREGADORA_A_PIE";
            t_carg_desc[5] = true;//"BARRIDO_MANUAL";
            t_carg_desc[6] = true;//"BARRIDAPIE_PRIMERA";
            t_carg_desc[7] = true;//"BARRIDAPIE_COMPANERO";
            t_carg_desc[8] = true;//"Barrido_maquina";
            t_carg_desc[9] = true;//"Baldeo_hidrante";
            t_carg_desc[10] = true;//"Baldeo_hidrante_A_pie";
            t_carg_desc[11] = true;//"Vaciado_papelera";
            t_carg_desc[12] = false;//"Lavado_pav";
            t_carg_desc[13] = false;//"Baldeo";
            t_carg_desc[14] = false;//"b2_fregado";
            t_carg_desc[15] = false;//"i1_zum";
            t_carg_desc[16] = false;//"v_cap_2500_doble";
            t_carg_desc[17] = false;//"v_3_barrido_colonias";
            t_carg_desc[18] = true;//"calle_virtual";
        }
    }
}
