/*
 * Prepares street-cleaning input for export. Each cleaning scope (ámbito) index maps to a feature
 * class and a filter string in LimpiezaDef, and the class uses these tables to count matching
 * rows, build a combined query, and write the selected features and the matching street network as
 * shapefiles under OliviaGlob.Paths.DirData. Street axes come from the network geodatabase and
 * other scopes from the general geodatabase, unless the base class has path_class set, which then
 * replaces the per-scope class. exporta drives the sequence, reports problems through err_st and
 * sets PathData and PathNW on success; decode_gdb reads back the names exporta_data composes.
 */
using System;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace OliviaAddIn
{
    public class DatosGDBLimp : DatosGDB
    {
        //1ª Gdb Limpieza
        //Ejes, Secciones
        //poner el nombre ftclass en el orden que aparecen en el modelo
        //lee el 1º gdb

        public DatosGDBLimp() : base()
        {
            // Fills the shared LimpiezaDef.ftclass table so later calls can look up a class name
            // per scope index.
            rellena_ftclass();
        }

        public void rellena_ftclass()
        {
            // Loop bounds are exclusive: indices from AmbBordLibreMec up to but not including
            // AmbConte share ftclass_limp_mec, AmbConte gets ftclass_cont, and AmbPape up to the
            // end share ftclass_mobi.
            LimpiezaDef.ftclass[(int)LimpiezaDef.AmbitsTra.AmbEjeCalle] = OliviaGlob.Capas.ftclass_ejes;
            for (int i = (int)LimpiezaDef.AmbitsTra.AmbBordLibreMec; i < (int)LimpiezaDef.AmbitsTra.AmbConte; i++)
            {
                LimpiezaDef.ftclass[i] = LimpiezaDef.Capas.ftclass_limp_mec;
            }
            LimpiezaDef.ftclass[(int)LimpiezaDef.AmbitsTra.AmbConte] = LimpiezaDef.Capas.ftclass_cont;
            for (int i = (int)LimpiezaDef.AmbitsTra.AmbPape; i < (int)LimpiezaDef.AmbitsTra.AmbN; i++)
            {
                LimpiezaDef.ftclass[i] = LimpiezaDef.Capas.ftclass_mobi;
            }
        }

        /// <summary>
        /// Returns one flag per scope, true when at least one row matches that scope's filter. The
        /// street-axis scope is counted in the network geodatabase. The others are counted in
        /// path_class when it is set, using that same class for every scope, or otherwise in each
        /// scope's own class in the general geodatabase.
        /// </summary>
        public bool[] lee_amb_gdb(Limpieza limp)
        {
            string consul;
            bool[] ambitos_gdb = new bool[(int)LimpiezaDef.AmbitsTra.AmbN];
            int num_filas;
            string name_class;

            name_class = LimpiezaDef.ftclass[(int)LimpiezaDef.AmbitsTra.AmbEjeCalle];
            consul = LimpiezaDef.filtro_str[(int)LimpiezaDef.AmbitsTra.AmbEjeCalle];
            num_filas = FunGDB.cuenta_filas_ftclass(OliviaGlob.Paths.PathGdbNw, name_class, consul);
            if (num_filas > 0)
            {
                ambitos_gdb[(int)LimpiezaDef.AmbitsTra.AmbEjeCalle] = true;
            }

            for (int i = (int)LimpiezaDef.AmbitsTra.AmbBordLibreMec; i < (int)LimpiezaDef.AmbitsTra.AmbN; i++)
            {
                consul = LimpiezaDef.filtro_str[i];
                if (path_class != null)
                {
                    num_filas = FunGDB.cuenta_filas_ftclass(path_class, consul);
                }
                else
                {
                    name_class = LimpiezaDef.ftclass[i];
                    num_filas = FunGDB.cuenta_filas_ftclass(OliviaGlob.Paths.PathGdbGen, name_class, consul);
                }
                if (num_filas > 0)
                {
                    ambitos_gdb[i] = true;
                }
            }
            return ambitos_gdb;
        }

        /// <summary>
        /// Requires the fields consulta_entidad and consulta_mecan. The loop stops at the first
        /// missing one and writes it to limp.err_st, so ind below nlongi afterwards means failure.
        /// The table is released before either result.
        /// </summary>
        public bool comprueba_campos_limp(Limpieza limp)
        {
            int ind;
            string[] campos_check_limp;
            int nlongi;
            ITable table;


            nlongi = 2;
            if (path_class != null)
                table = FunGDB.dame_tabla_clase(path_class);
            else
                table = FunGDB.dame_tabla_clase(OliviaGlob.Paths.PathGdbGen, LimpiezaDef.Capas.ftclass_limp_mec);
            campos_check_limp = new string[nlongi];
            campos_check_limp[0] = LimpiezaDef.Campos.consulta_entidad;
            campos_check_limp[1] = LimpiezaDef.Campos.consulta_mecan;
            for (ind = 0; ind < nlongi; ind++)
            {
                if (table.FindField(campos_check_limp[ind]) == -1)
                {
                    limp.err_st = "No se encuentra el campo " + campos_check_limp[ind];
                    break;
                }
            }
            FunGDB.libera(table);
            if (ind < nlongi)
                return false;
            return true;
        }

        /// <summary>
        /// ORs the parenthesised filters of every selected scope and records each selected index as
        /// two digits. Example: with scopes 3 and 4 selected, consul is "(f3) OR (f4)" and ambitos
        /// is "_A0304". nom_class is the class of the first selected scope only. With nothing
        /// selected consul stays null, which exporta reports as an error. A single selected scope
        /// with an empty filter gives "()", which becomes an empty query.
        /// </summary>
        public string dame_consul_amb_clas(Limpieza limp, out string ambitos, out string nom_class)
        {
            string consul = null, st = null;
            int i;
            ambitos = "";
            st = null;
            nom_class = null;
            for (i = 0; i < limp.amb_tra_sel.Length; i++)
            {
                if (limp.amb_tra_sel[i])
                {
                    if (nom_class == null) nom_class = LimpiezaDef.ftclass[i];
                    // On the first pass consul and st are null, and C# concatenation treats null
                    // as empty, so no leading " OR " appears.
                    consul = consul + st + "(" + LimpiezaDef.filtro_str[i] + ")";
                    ambitos = ambitos + i.ToString("00");
                    if (st == null)
                        st = " OR ";
                }
            }
            ambitos = "_A" + ambitos;
            if (consul == "()")
                consul = "";
            return consul;
        }

        /// <summary>
        /// Parses a name laid out by exporta_data. Trace on "P_T05_A0304_Zq_F_H": the two
        /// characters after the first underscore plus one give treatment 5. The digit pairs after
        /// the next "_A" up to the following underscore give scopes 3 and 4. ambitos becomes the
        /// treatment prefix, "_", and the two scope names joined by "_", followed by "_Zq". Spaces
        /// in both outputs become underscores, and OliviaGlob.cartela_tto is set as a side effect.
        /// </summary>
        public void decode_gdb(string shapefile, out string tratamiento, out string ambitos)
        {
            int ind_tto, ind_amb;
            int len, rem;
            string s;
            int i;

            i = shapefile.IndexOf("_");
            i += 2;
            s = shapefile.Substring(i, 2);
            ind_tto = Convert.ToInt32(s);
            tratamiento = LimpiezaDef.tto_gdb[ind_tto];
            OliviaGlob.cartela_tto = LimpiezaDef.tipos_tto_str[ind_tto];
            i = shapefile.IndexOf("_", i);
            i += 2;
            len = shapefile.IndexOf("_", i);
            rem = len - i;
            string st;
            string ambs = "";
            while (rem > 0)
            {
                st = shapefile.Substring(i, 2);
                ind_amb = Convert.ToInt32(st);
                i += 2;
                rem -= 2;
                if (rem != 0)
                    ambs = ambs + LimpiezaDef.ambs_gdb[ind_amb] + "_";
                else
                    ambs += LimpiezaDef.ambs_gdb[ind_amb];
            }
            ambitos = LimpiezaDef.preftto_gdb[ind_tto] + "_" + ambs;
            tratamiento = tratamiento.Replace(" ", "_");
            ambitos = ambitos.Replace(" ", "_");

            string shapefile1 = shapefile;
            // Dropping the last two underscore-separated parts removes the timestamp tail added by
            // exporta_data, leaving i at its start.
            for (int j = 0; j < 2; j++)
            {
                i = shapefile1.LastIndexOf("_");
                shapefile1 = shapefile1.Substring(0, i);
            }

            // The text between the scope digits and that tail is the polygon suffix from
            // dame_str_poligs, and it is kept on ambitos.
            rem = i - len;
            if (rem > 0)
            {
                st = shapefile.Substring(len, rem);
                ambitos = ambitos + st;
            }
        }

        /// <summary>
        /// Every failure sets err_st and returns false. The steps run in order: build the query,
        /// optionally require SECTOR/SECUENCIA columns, confirm rows exist, build the working
        /// polygon, export the filtered scopes, trim them, recount, optionally copy sectors, then
        /// export the network over the data envelope widened to the facility.
        /// </summary>
        public bool exporta(Limpieza limp, bool comp_planif)
        {
            int num_filas;
            string fecha_hora = "";
            string ambitos = "";
            string consulta = "";
            IQueryFilter filtro = null;
            IGeometry geom = null;
            string nom_class = null;
            IDatasetName shp_name = null;
            bool quita_sobresalen = true;

            if (limp == null)
            {
                err_st = "No se han recibido correctamente los datos para la exportación";
                return false;
            }

            consulta = dame_consul_amb_clas(limp, out ambitos, out nom_class);
            if (consulta == null)
            {
                err_st = "Error al configurar consulta";
                return false;
            }

            if (comp_planif)
            {
                if (!comprueba_planif(path_class, nom_class))
                {
                    err_st = "No existen en la tabla " + path_class + " columna de SECTOR y/o SECUENCIA, necesarias para planificar";
                    return false;
                }
            }

            if (path_class == null)
            {
                if (nom_class == OliviaGlob.Capas.ftclass_ejes)
                    num_filas = FunGDB.cuenta_filas_ftclass(OliviaGlob.Paths.PathGdbNw, nom_class, consulta);
                else
                    num_filas = FunGDB.cuenta_filas_ftclass(OliviaGlob.Paths.PathGdbGen, nom_class, consulta);
            }
            else
                num_filas = FunGDB.cuenta_filas_ftclass(path_class, consulta);

            if (num_filas <= 0)
            {
                err_st = "No existen ámbitos que cumplan las condiciones introducidas para la exportación " + consulta;
                return false;
            }

            // The working polygon is zones intersected with levels, minus the restricted area when
            // both exist. An empty result stops the export; null means no polygon limits the
            // selection.
            geom = FunGDB.intersec_geoms(limp.geom_zonas, limp.geom_niveles);
            if ((geom != null) && (limp.geom_rest_acces != null))
            {
                geom = FunGDB.diferencia_geoms(geom, limp.geom_rest_acces);
            }
            if ((geom != null) && (geom.IsEmpty))
            {
                err_st = "Error, la geometría resultado de intersecar zonas, niveles y restricciones de circulación está vacía";
                return false;
            }

            //por el tema de los sectores y la secuencia
            if ((geom == null) && (comp_planif == true) && (path_secto != null))
            {
                // With no polygon but planning requested, the sector layer's envelope bounds the
                // selection instead, and quita_sobresalen is cleared so nothing is trimmed against
                // it later.
                geom = FunGDB.dame_geom_envelope(path_secto);
                if (geom == null)
                {
                    err_st = "Error al obtener polígono de datos";
                    return false;
                }
                quita_sobresalen = false;
            }

            if ((geom == null) && (nom_class == OliviaGlob.Capas.ftclass_ejes))
            {
                err_st = "Al emplear ejes de calle como ámbitos es necesario indicar polígono de exportación";
                return false;
            }

            filtro = crea_filtro(limp, nom_class, consulta, geom);
            if (filtro == null)
            {
                err_st = "Error al crear el filtro para la exportación";
                return false;
            }

            // The same timestamp goes into both the data and the network shapefile names of one
            // run.
            fecha_hora = System.DateTime.Now.ToString("yyyyMMdd_Hmmss");
            if (exporta_data(limp, filtro, nom_class, ambitos, fecha_hora, out shp_name) == false)
            {
                err_st = "Error al exportar data. " + err_st;
                return false;
            }
            OliviaGlob.Paths.PathData = OliviaGlob.Paths.DirData + shp_name.Name;

            //quitaremos los ámbitos que sobresalen del área
            if ((geom != null) && (limp.tipo_tto < (int)LimpiezaDef.TiposTto.TtoPapeVaci) && quita_sobresalen)
            {
                // Only treatments below TtoPapeVaci have overhanging scopes removed, with 0.4
                // passed to quita_amb_sobresalen.
                if (!quita_amb_sobresalen(OliviaGlob.Paths.PathData, geom, 0.4d))
                {
                    err_st = "Error al quitar los ámbitos que sobresalen";
                    return false;
                }
            }

            //quitaremos los ámbitos que están en una zona restringida
            if ((geom == null) && (limp.geom_rest_acces != null))
            {
                // Runs only when no polygon was built, since otherwise the restricted area was
                // already subtracted from geom.
                if (!quita_amb_restric(OliviaGlob.Paths.PathData, limp.geom_rest_acces, limp.tipo_tto < (int)LimpiezaDef.TiposTto.TtoPapeVaci))
                {
                    err_st = "Error al quitar los ámbitos en zona de restricción";
                    return false;
                }
            }
            // Recounting the written shapefile catches trimming that removed every scope.
            num_filas = FunGDB.cuenta_filas_ftclass(OliviaGlob.Paths.PathData, "");
            if (num_filas <= 0)
            {
                err_st = "No existen ámbitos que cumplan las condiciones geométricas introducidas";
                return false;
            }

            if (comp_planif && (path_secto != null))
            {
                if (!actualiza_secto(OliviaGlob.Paths.PathData, path_secto))
                {
                    err_st = "Error al exportar campos de SECTOR y/o SECUENCIA de la capa " + path_secto + " " + err_st;
                    return false;
                }
            }
            //creamos una geometría que sirve como cota superior de los ejes de calle a exportar (no tiene porqué coincidir con la capa de ámbitos)

            IGeometry geom_export = FunGDB.dame_geom_envelope(OliviaGlob.Paths.PathData);
            if (geom_export == null)
            {
                err_st = "Error al obtener polígono de datos";
                return false;
            }
            // The facility point is used only when both coordinates are nonzero, and then it must
            // lie outside the restricted area.
            if ((limp.coords_instala[0] != 0) && (limp.coords_instala[1] != 0))
            {
                geom_export = FunGDB.amplia_geom(geom_export, limp.coords_instala[0], limp.coords_instala[1]);
                if (limp.geom_rest_acces != null)
                {
                    if (FunGDB.is_pto_in_geom(limp.coords_instala[0], limp.coords_instala[1], limp.geom_rest_acces))
                    {
                        err_st = "Error, la instalación sal/lleg está en la zona restringida a la circulación";
                        return false;
                    }
                }
            }

            //exportaremos la capa ejes/secciones
            if (exporta_nw(geom_export, limp.geom_rest_acces, limp.rest_circ[limp.tipo_tto], fecha_hora, out shp_name) == false)
            {
                return false;
            }
            OliviaGlob.Paths.PathNW = OliviaGlob.Paths.DirData + shp_name.Name;
            return true;
        }

        /// <summary>
        /// Locates the class with the same rule as exporta_data, opens it, delegates to the
        /// overload taking an IFeatureClass and releases the class. Returns null if the class
        /// cannot be opened.
        /// </summary>
        public IQueryFilter dame_filt_inter(Limpieza limp, string ftclass, string consulta, IGeometry geom)
        {
            string dir;
            IFeatureClass clase = null;
            IQueryFilter filtro = null;

            if (ftclass == OliviaGlob.Capas.ftclass_ejes)
                dir = OliviaGlob.Paths.PathGdbNw;
            else if (path_class == null)
                dir = OliviaGlob.Paths.PathGdbGen;
            else
                dir = null;

            if (dir != null)
                clase = FunGDB.abre_ftclass(dir, ftclass);
            else
                clase = FunGDB.abre_ftclass(path_class);
            if (clase == null)
                return null;
            filtro = dame_filt_inter(clase, consulta, geom);
            FunGDB.libera(clase);
            return filtro;
        }

        /// <summary>
        /// For TtoPapeVaci with umbral_reco_conten set, the clause also requires carga_conten at or
        /// above umbral_basura. Example with field C, clause X and threshold 60: the result is "(X)
        /// AND (C &gt;= 60)", or "C &gt;= 60" when the clause was empty.
        /// </summary>
        public IQueryFilter crea_filtro(Limpieza limp, string nomb_class, string consulta, IGeometry geom)
        {
            IQueryFilter filtro = dame_filt_inter(limp, nomb_class, consulta, geom);
            if (filtro == null)
            {
                err_st = "Error al intersecar el ámbito de limpieza con la zona de estudio";
                return null;
            }
            if ((limp.tipo_tto == (int)LimpiezaDef.TiposTto.TtoPapeVaci) && (limp.umbral_reco_conten))
            {
                if (filtro.WhereClause == "")
                    filtro.WhereClause = carga_conten + " >= " + limp.umbral_basura;
                else
                    filtro.WhereClause = "(" + filtro.WhereClause + ") AND (" + carga_conten + " >= " + limp.umbral_basura + ")";
            }
            return filtro;
        }

        /// <summary>
        /// Adds "_N", "_Z" or "_R" plus the level, zone or restriction text, each only when both
        /// that text is non-empty and its geometry exists.
        /// </summary>
        public string dame_str_poligs(Limpieza limp)
        {
            string st = "";
            if ((limp.text_niv != "") && (limp.geom_niveles != null))
                st = st + "_N" + limp.text_niv;
            if ((limp.text_zon != "") && (limp.geom_zonas != null))
                st = st + "_Z" + limp.text_zon;
            if ((limp.text_restr != "") && (limp.geom_rest_acces != null))
                st = st + "_R" + limp.text_restr;
            return st;
        }

        public bool exporta_data(Limpieza limp, IQueryFilter filtro, string nomb_class, string ambitos, string fecha_hora, out IDatasetName shp_data_name)
        {
            string nom_shp_data = "";
            string mensaje = "";
            string path_gdb = null;

            shp_data_name = null;
            // The layout is name_export_amb, "T", the two-digit treatment, the "_A" scope code,
            // the polygon suffix, "_", the timestamp and ext_shp; decode_gdb depends on this
            // layout.
            nom_shp_data = name_export_amb + "T" + limp.tipo_tto.ToString("00") + ambitos + dame_str_poligs(limp) + "_" + fecha_hora + ext_shp;
            if (nomb_class == OliviaGlob.Capas.ftclass_ejes)
                path_gdb = OliviaGlob.Paths.PathGdbNw;
            else if (path_class == null)
                path_gdb = OliviaGlob.Paths.PathGdbGen;
            // When path_class is the source the class name is cleared, so FunGDB.exporta works
            // from the full path alone.
            if (path_gdb == null)
            {
                path_gdb = path_class;
                nomb_class = null;
            }
            inicia_coords(path_gdb, nomb_class);
            if (FunGDB.exporta(path_gdb, nomb_class, OliviaGlob.Paths.DirData, nom_shp_data, filtro, out shp_data_name, out mensaje) == false)
            {
                err_st = mensaje;
                return false;
            }
            return true;
        }
    }
}
