/*
 * Turns a collection (Recogida) or cleaning (Limpieza) parameter set into a run. Each class's ejec
 * runs three steps in order: it sets the global run type in OliviaGlob.tip_oliv, exports the data
 * through the matching OliviaGlob geodatabase helper, and builds the switch string str_cfg in
 * configura_ops_geo. It then stores the parameters and hands over to the inherited parameterless
 * ejec(). The first step that fails stops the chain, puts a message in err_str and returns false.
 */
using System.Windows.Forms.VisualStyles;

namespace OliviaAddIn
{
    // Clase de la ejecución del reco
    class EjecutaReco : Ejecuta
    {
        // Parámetros de la reco
        public Recogida reco;  

        public EjecutaReco()
        {
            // err_str starts empty, so a caller sees no message before the first run.
            err_str = "";
        }

        // Ejecuta el procesado
        public bool ejec(Recogida reco, int modo)
        {
            // Controla que se hayan pasado la recogida
            if (reco == null)
            {
                err_str = "Error en la recopilación de datos para el procesado";

                return false;
            }

            // This is set before the export, so tip_oliv stays at recogida even if a later step
            // fails.
            OliviaGlob.tip_oliv = OliviaDef.GeneralDef.TiposOliv.recogida;

            // Exporta los datos a ejecutar a la geodatabase
            if (!OliviaGlob.gdb_reco.exporta(reco, modo == (int)OliviaDef.GeneralDef.ModosCalcu.PLANIFICACION))
            {
                // The helper's own message is passed up. The export gets true only in
                // PLANIFICACION mode.
                err_str = OliviaGlob.gdb_reco.err_st;

                return false;
            }

            // Configura los parámetros en el geoprocesado
            if (!configura_ops_geo(reco, modo))
            {
                err_str = "Error al configurar opciones";

                return false;
            }

            // Rellena los datos necesarios para el procesado
            this.reco = reco;

            // this.reco and str_cfg are both set before the inherited ejec() runs, and its result
            // becomes this method's result.
            return ejec();
        }

        public bool configura_ops_geo(Recogida reco, int modo)
        {
            string str_modo = "";

            
            // Any modo other than these three leaves str_modo empty, so str_cfg starts with a bare
            // '/'.
            if (modo == (int)(OliviaDef.GeneralDef.ModosCalcu.SECTORIZACION)) 
                str_modo = "CONFIG";
            else if (modo == (int)(OliviaDef.GeneralDef.ModosCalcu.PLANIFICACION)) 
                str_modo = "CONFIG_PLANIF";
            else if (modo == (int)(OliviaDef.GeneralDef.ModosCalcu.TODO)) 
                str_modo = "CONFIG_TODO";

            // Each value is appended with its default ToString, so doubles follow the current
            // culture's decimal separator. coords_instala and coords_descarg need at least two
            // elements each. Example: in SECTORIZACION mode with carg_max_vehic 5000, the string
            // starts '/CONFIG /campo_capaci:… /kg_max:5000' and ends with a space.
            str_cfg = "/" + str_modo +
                            " /campo_capaci:" + reco.rec_capac +
                            " /kg_max:" + reco.carg_max_vehic +
                            " /campo_kgrecog:" + reco.rec_kg +
                            " /campo_uds:" + reco.rec_uds +
                            " /recogida_kg:" + reco.rec_kgrec_cont +
                            " /carga_cont:" + reco.carga_max +
                            " /densidad:" + reco.dens_cont +
                            " /t_conv:" + reco.t_conv +
                            " /t_descan:" + reco.t_descan +
                            " /t_vacia:" + reco.t_vaci +
                            " /t_descarg:" + reco.t_descarg +
                            " /t_sallleg:" + reco.t_despl_insta +
                            " /h_inicio:" + reco.h_ini +
                            " /trafico:" + reco.trafico +
                            " /n_ptsctrl:" + reco.n_ptsctrl +
                            " /n_secdef:" + reco.n_secdef +
                            " /anch_vehi:" + reco.anch_vehic +
                            " /giro_vehi:" + reco.giro_vehic +
                            " /coor_inst_x:" + reco.coords_instala[0] +
                            " /coor_inst_y:" + reco.coords_instala[1] +
                            " /coor_desc_x:" + reco.coords_descarg[0] +
                            " /coor_desc_y:" + reco.coords_descarg[1] +
                            " /sens_id:" + reco.id_sens +
                            " /sens_url:" + reco.url_sens +
                            " /sens_fechai:" + reco.fecha_sens +
                            " /sens_fechaf:" + reco.fechaf_sens +
                            " /md_pet:" + reco.media +
                            " /aislados:" + reco.aislados +
                            " /lateralidad:" + reco.lateralidad +
                            " /path_data:" + OliviaGlob.Paths.PathData +
                            " /path_nw:" + OliviaGlob.Paths.PathNW +
                            " ";
            
            return true;
        }
    }

    // Clase de la ejecución del limp
    class EjecutaLimp : Ejecuta
    {
        // Parámetros de la limpieza
        public Limpieza limp;

        public EjecutaLimp()
        {
            err_str = "";
        }

        // Ejecuta el procesado
        public bool ejec(Limpieza limp, int modo)
        {
            // Controla que se hayan pasado la limpieza
            if (limp == null)
            {
                err_str = "Error en la recopilación de datos para el procesado";

                return false;
            }

            // As in EjecutaReco, the global run type switches before the export and stays switched
            // if a later step fails.
            OliviaGlob.tip_oliv = OliviaDef.GeneralDef.TiposOliv.limpieza;

            // Exporta los datos a ejecutar a la geodatabase
            if (!OliviaGlob.gdb_limp.exporta(limp, modo == (int)OliviaDef.GeneralDef.ModosCalcu.PLANIFICACION))
            {
                err_str = OliviaGlob.gdb_limp.err_st;

                return false;
            }

            // Configura los parámetros en el geoprocesado
            if (!configura_ops_geo(limp, modo))
            {
                err_str = "Error al configurar opciones";

                return false;
            }

            // Rellena los datos necesarios para el procesado
            this.limp = limp;

            return ejec();
        }

        public bool configura_ops_geo(Limpieza limp, int modo)
        {
            string str_modo = "";
            // This is sent as 0 or 1 rather than as the bool's text.
            int restr_cir = 0;

            // tipo_tto defaults to -1 in Limpieza, so a parameter set with no treatment chosen
            // fails here, after exporta has already run in ejec. The check also keeps the
            // rest_circ index below in range.
            if (limp.tipo_tto < 0 || limp.tipo_tto >= (int)LimpiezaDef.TiposTto.TtoN)
                return false;

            // This is true for types 3, 5, 7, 9 and 11 to 17 as filled by inicia_matr_restr. For
            // example, tipo_tto 5 gives /restr_cir:1 and tipo_tto 0 gives /restr_cir:0.
            if (limp.rest_circ[limp.tipo_tto])
                restr_cir = 1;


            if (modo == (int)(OliviaDef.GeneralDef.ModosCalcu.SECTORIZACION))
                str_modo = "CONFIG";
            else if (modo == (int)(OliviaDef.GeneralDef.ModosCalcu.PLANIFICACION))
                str_modo = "CONFIG_PLANIF";


            // This uses the same culture-dependent formatting and trailing space as the collection
            // string. Only coords_instala is read, so it needs two elements.
            str_cfg = "/" + str_modo +
                            " /t_tto:" + limp.t_tto +
                            " /restr_cir:" + restr_cir +
                            " /u_tto:" + limp.uds_t_tto +
                            " /v_despl:" + limp.v_despl +
                            " /t_conv:" + limp.t_conv +
                            " /t_descan:" + limp.t_descan +
                            " /t_despl:" + limp.t_despl_insta +
                            " /t_carg:" + limp.t_descarg +
                            " /h_inicio:" + limp.h_ini +
                            " /trafico:" + limp.trafico +
                            " /n_ptsctrl:" + limp.n_ptsctrl +
                            " /n_secdef:" + limp.n_secdef +
                            " /anch_med:" + limp.ancho_via +
                            " /coor_inst_x:" + limp.coords_instala[0] +
                            " /coor_inst_y:" + limp.coords_instala[1] +
                            " /aislados:" + limp.aislados +
                            " /path_data:" + OliviaGlob.Paths.PathData +
                            " /path_nw:" + OliviaGlob.Paths.PathNW +
                            " ";

            return true;
        }
    }

}
