/*
 * Exports the containers of one waste fraction and loading type for a collection run. It filters
 * them by attributes and by the zone and shift polygon, and writes them to a timestamped shapefile
 * in DirData, whose path becomes OliviaGlob.Paths.PathData. It then removes containers in the
 * restricted zone, writes the CSV loads, copies sectors and exports the street network around the
 * data and facilities into PathNW. pon_cargas and actualiza_secto read PathData, so they must run
 * after the data export. Any failure stops the run, sets err_st and returns false.
 */
using System;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace OliviaAddIn
{
    public class DatosGDBReco : DatosGDB
    {
        /// <summary>
        /// FRACCION and TIPO_CARGA values of the "other" fraction and loading type (cfg.ini).
        /// </summary>
        public string fra_otra, carg_otra;

        public DatosGDBReco() : base()
        {
            // When the ini has no such key, lee_ini returning null makes the value fall back to
            // "Otra".
            fra_otra = OliviaGlob.lee_ini("Recogida", "fra_otra") ?? "Otra";
            carg_otra = OliviaGlob.lee_ini("Recogida", "carg_otra") ?? "Otra";
        }

        /// <summary>
        /// Where clause of the chosen fraction and loading type. Indices past the named ones are
        /// the "other" types.
        /// </summary>
        private string dame_consulta(Recogida reco)
        {
            string fracc, carg;
            // exporta rejects negative indices before calling this, so only values past the end of
            // the table reach the "other" branch.
            if (reco.tipo_frac < RecogidaDef.tipos_fracc_str.Length)
                fracc = RecogidaDef.tipos_fracc_str[reco.tipo_frac];
            else
                fracc = fra_otra;
            if (reco.tipo_carg < RecogidaDef.tipos_carg_str.Length)
                carg = RecogidaDef.tipos_carg_str[reco.tipo_carg];
            else
                carg = carg_otra;
            // Single quotes are doubled so the value stays a single SQL literal; a value AB'C is
            // written as 'AB''C'.
            return RecogidaDef.campos_def.cons_fracc + " = '" + fracc.Replace("'", "''") + "' AND " +
                RecogidaDef.campos_def.cons_nomrec + " = '" + carg.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Same order as DatosGDBLimp.exporta: count, polygon, data shapefile, geometric removals,
        /// CSV loads, sectors, then the network bounded by the data envelope and the facilities.
        /// </summary>
        public bool exporta(Recogida reco, bool comp_planif)
        {
            int num_filas;
            string consulta, fecha_hora, mensaje, nom_shp;
            // With nom_class null, path_class is treated as the full path of the class itself
            // rather than a workspace.
            string path_gdb = path_class, nom_class = null;
            IGeometry geom;
            IQueryFilter filtro;
            IDatasetName shp_name;

            if (reco == null)
            {
                err_st = "No se han recibido correctamente los datos para la exportación";
                return false;
            }
            if ((reco.tipo_frac < 0) || (reco.tipo_carg < 0))
            {
                err_st = "Error al configurar consulta";
                return false;
            }
            consulta = dame_consulta(reco);
            // With no class chosen, the containers class is read from the general GDB.
            if (path_class == null)
            {
                path_gdb = OliviaGlob.Paths.PathGdbGen;
                nom_class = LimpiezaDef.Capas.ftclass_cont;
            }

            if (comp_planif && !comprueba_planif(path_class, nom_class))
            {
                err_st = "No existen en la tabla " + path_class + " columna de SECTOR y/o SECUENCIA, necesarias para planificar";
                return false;
            }

            // A count of -1 from an open or query error is rejected here together with zero.
            num_filas = FunGDB.cuenta_filas_ftclass(path_gdb, nom_class, consulta);
            if (num_filas <= 0)
            {
                err_st = "No existen contenedores que cumplan las condiciones introducidas para la exportación " + consulta;
                return false;
            }

            // Export polygon = zones ∩ shifts, minus restricted-access areas.
            geom = FunGDB.intersec_geoms(reco.geom_zonas, reco.geom_turnos);
            if ((geom != null) && (reco.geom_rest_acces != null))
                geom = FunGDB.diferencia_geoms(geom, reco.geom_rest_acces);
            // A null geometry, from both zones and shifts being null, is allowed and means the
            // filter is by attributes only.
            if ((geom != null) && geom.IsEmpty)
            {
                err_st = "Error, la geometría resultado de intersecar zonas, turnos y restricciones de circulación está vacía";
                return false;
            }
            // When planning from a sector layer and no polygon was drawn, the sector layer's
            // extent bounds the export instead.
            if ((geom == null) && comp_planif && (path_secto != null))
            {
                geom = FunGDB.dame_geom_envelope(path_secto);
                if (geom == null)
                {
                    err_st = "Error al obtener polígono de datos";
                    return false;
                }
            }

            IFeatureClass fc = FunGDB.abre_ftclass(path_gdb, nom_class);
            if (fc == null)
            {
                err_st = "Error al abrir la capa de contenedores";
                return false;
            }
            filtro = dame_filt_inter(fc, consulta, geom);
            FunGDB.libera(fc);

            // H is the hour without padding, so 9:05:07 ends in "_90507". The same stamp is passed
            // to exporta_nw, so the data and network shapefiles share their suffix.
            fecha_hora = DateTime.Now.ToString("yyyyMMdd_Hmmss");
            nom_shp = name_export_amb + RecogidaDef.preffracc_gdb[reco.tipo_frac] + RecogidaDef.prefcarg_gdb[reco.tipo_carg] + "_" + fecha_hora + ext_shp;
            // Sets OliviaGlob.coorsys from the source class before exporting.
            inicia_coords(path_gdb, nom_class);
            if (!FunGDB.exporta(path_gdb, nom_class, OliviaGlob.Paths.DirData, nom_shp, filtro, out shp_name, out mensaje))
            {
                err_st = "Error al exportar data. " + mensaje;
                return false;
            }
            OliviaGlob.Paths.PathData = OliviaGlob.Paths.DirData + shp_name.Name;

            // With no export polygon the restriction was not subtracted, so the containers in it
            // are removed here.
            if ((geom == null) && (reco.geom_rest_acces != null))
            {
                // false removes every container that touches the zone, not only those lying wholly
                // inside it.
                if (!quita_amb_restric(OliviaGlob.Paths.PathData, reco.geom_rest_acces, false))
                {
                    err_st = "Error al quitar los contenedores en zona de restricción";
                    return false;
                }
            }
            // Counted again because the restricted-zone removal may have emptied the shapefile.
            num_filas = FunGDB.cuenta_filas_ftclass(OliviaGlob.Paths.PathData, "");
            if (num_filas <= 0)
            {
                err_st = "No existen contenedores que cumplan las condiciones geométricas introducidas";
                return false;
            }

            // Loads are written only when both the id list and the load list were given. Any
            // message pon_cargas left in err_st is appended.
            if ((reco.id != null) && (reco.cargas != null) && !pon_cargas(reco))
            {
                err_st = "Error al escribir las cargas de los contenedores en el campo " + carga_conten + " " + err_st;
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

            // The network is bounded by the extent of the exported containers, not by the export
            // polygon.
            IGeometry geom_export = FunGDB.dame_geom_envelope(OliviaGlob.Paths.PathData);
            if (geom_export == null)
            {
                err_st = "Error al obtener polígono de datos";
                return false;
            }
            // A zero coordinate counts as no facility given.
            if ((reco.coords_instala[0] != 0) && (reco.coords_instala[1] != 0))
            {
                // Grows the rectangle to reach the facility. For example, an extent with x from
                // 100 to 200 and a facility at x 250 becomes 100 to 250.
                geom_export = FunGDB.amplia_geom(geom_export, reco.coords_instala[0], reco.coords_instala[1]);
                // The network export subtracts the restricted zone, so a facility inside it would
                // have no streets to reach.
                if ((reco.geom_rest_acces != null) && FunGDB.is_pto_in_geom(reco.coords_instala[0], reco.coords_instala[1], reco.geom_rest_acces))
                {
                    err_st = "Error, la instalación sal/lleg está en la zona restringida a la circulación";
                    return false;
                }
            }
            if ((reco.coords_descarg[0] != 0) && (reco.coords_descarg[1] != 0))
            {
                geom_export = FunGDB.amplia_geom(geom_export, reco.coords_descarg[0], reco.coords_descarg[1]);
                if ((reco.geom_rest_acces != null) && FunGDB.is_pto_in_geom(reco.coords_descarg[0], reco.coords_descarg[1], reco.geom_rest_acces))
                {
                    err_st = "Error, la instalación de descarga está en la zona restringida a la circulación";
                    return false;
                }
            }

            // exporta_nw sets err_st itself. Passing true removes the restricted zone from the
            // rectangle.
            if (!exporta_nw(geom_export, reco.geom_rest_acces, true, fecha_hora, out shp_name))
                return false;
            OliviaGlob.Paths.PathNW = OliviaGlob.Paths.DirData + shp_name.Name;
            return true;
        }

        /// <summary>
        /// Writes each CSV load (reco.cargas[i]) onto the exported container whose id is reco.id[i].
        /// </summary>
        private bool pon_cargas(Recogida reco)
        {
            IFeature feat;
            // Opens the shapefile just exported, so PathData must already point to it.
            IFeatureClass fc = FunGDB.abre_ftclass(OliviaGlob.Paths.PathData);
            if (fc == null)
                return false;
            try
            {
                int ind_id = fc.FindField(RecogidaDef.campos_def.cons_id);
                int ind_carg = fc.FindField(carga_conten);
                if ((ind_id < 0) || (ind_carg < 0))
                {
                    err_st = "Faltan los campos " + RecogidaDef.campos_def.cons_id + " y/o " + carga_conten;
                    return false;
                }
                IFeatureCursor cursor = fc.Update(null, false);
                while ((feat = cursor.NextFeature()) != null)
                {
                    // The id is converted to Int32 to search reco.id. Containers whose id is
                    // absent keep their value, and if an id appears twice, the first entry's load
                    // is used. A value that cannot be converted throws and makes the method return
                    // false.
                    int i = reco.id.IndexOf(Convert.ToInt32(feat.get_Value(ind_id)));
                    if (i < 0)
                        continue;
                    // reco.cargas is read in parallel with reco.id, so the load at index i belongs
                    // to the id at index i.
                    feat.set_Value(ind_carg, reco.cargas[i]);
                    cursor.UpdateFeature(feat);
                }
                FunGDB.libera(cursor);
                return true;
            }
            catch (Exception)
            {
                // Errors here return false without setting err_st; only missing fields leave a
                // message.
                return false;
            }
            finally
            {
                FunGDB.libera(fc);
            }
        }
    }
}
