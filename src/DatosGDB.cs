using System;
using System.Collections.Generic;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace OliviaAddIn
{
    /// <summary>
    /// Export of the data and network shapefiles shared by cleaning and collection, and the names
    /// of the layers the engine writes.
    /// </summary>
    public class DatosGDB
    {
        public string err_st = "";
        public string path_class = null;
        public string path_secto = null;
        public string carga_conten, name_export_amb, ext_shp, name_sect, name_ruta_out, name_control_out, municipio;

        public DatosGDB()
        {
            carga_conten = "CARGA";
            name_export_amb = "Amb_";
            ext_shp = ".shp";
            name_sect = "_Sectores";
            name_ruta_out = "_Ruta";
            name_control_out = "_Control";
            municipio = "Municipio";
        }

        /// <summary>
        /// True when the layer has the SECTOR and SECUENCIA columns. With path null the class is
        /// looked up in the work GDB.
        /// </summary>
        public bool comprueba_planif(string path, string clase)
        {
            ITable tabla;
            // Without path the axes class lives in the network gdb and every other class in the general gdb.
            if (path == null)
                tabla = FunGDB.dame_tabla_clase(clase == OliviaGlob.Capas.ftclass_ejes ? OliviaGlob.Paths.PathGdbNw : OliviaGlob.Paths.PathGdbGen, clase);
            else
                tabla = FunGDB.dame_tabla_clase(path);
            if (tabla == null)
                return false;
            bool ok = (tabla.FindField("SECTOR") >= 0) && (tabla.FindField("SECUENCIA") >= 0);
            FunGDB.libera(tabla);
            return ok;
        }

        /// <summary>
        /// Filter with the where clause consulta; a spatial filter (intersects) when geom is given.
        /// </summary>
        public IQueryFilter dame_filt_inter(IFeatureClass clase, string consulta, IGeometry geom)
        {
            return FunGDB.dame_filtro(clase, consulta, geom);
        }

        /// <summary>
        /// Takes the coordinate system of the class into OliviaGlob.coorsys when it has one.
        /// </summary>
        public void inicia_coords(string path_gdb, string clase)
        {
            IFeatureClass fc = FunGDB.abre_ftclass(path_gdb, clase);
            if (fc == null)
                return;
            ISpatialReference sr = ((IGeoDataset)fc).SpatialReference;
            if (sr != null)
                OliviaGlob.coorsys = sr.FactoryCode;
            FunGDB.libera(fc);
        }

        /// <summary>
        /// Deletes the records whose part outside geom is more than porc of their length (lines)
        /// or area (polygons); points outside geom are deleted.
        /// </summary>
        public bool quita_amb_sobresalen(string path, IGeometry geom, double porc)
        {
            return borra_registros(path, shape =>
            {
                double total, dentro;
                if (shape.GeometryType == esriGeometryType.esriGeometryPolyline)
                {
                    total = ((ICurve)shape).Length;
                    dentro = ((ICurve)((ITopologicalOperator)shape).Intersect(geom, esriGeometryDimension.esriGeometry1Dimension)).Length;
                }
                else if (shape.GeometryType == esriGeometryType.esriGeometryPolygon)
                {
                    total = ((IArea)shape).Area;
                    dentro = ((IArea)((ITopologicalOperator)shape).Intersect(geom, esriGeometryDimension.esriGeometry2Dimension)).Area;
                }
                else
                {
                    total = 1;
                    dentro = ((IRelationalOperator)geom).Contains(shape) ? 1 : 0;
                }
                return (total - dentro) > porc * total;
            });
        }

        /// <summary>
        /// Deletes the records that fall in the restricted zone: with entero (linear ambits) those
        /// lying wholly inside it, otherwise those touching it.
        /// </summary>
        public bool quita_amb_restric(string path, IGeometry geom_rest, bool entero)
        {
            IRelationalOperator rel = (IRelationalOperator)geom_rest;
            return borra_registros(path, shape => entero ? rel.Contains(shape) : !rel.Disjoint(shape));
        }

        /// <summary>
        /// Deletes from the class at path the records whose shape meets quita; false on error.
        /// </summary>
        private bool borra_registros(string path, Func<IGeometry, bool> quita)
        {
            IFeature feat;
            IFeatureClass fc = FunGDB.abre_ftclass(path);
            if (fc == null)
                return false;
            try
            {
                IFeatureCursor cursor = fc.Update(null, false);
                while ((feat = cursor.NextFeature()) != null)
                {
                    if (quita(feat.Shape))
                        cursor.DeleteFeature();
                }
                FunGDB.libera(cursor);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                FunGDB.libera(fc);
            }
        }

        /// <summary>
        /// Copies SECTOR and SECUENCIA from the sector layer onto the exported records with the
        /// same geometry. Records with no match keep their values.
        /// </summary>
        public bool actualiza_secto(string path_data, string path_secto)
        {
            IFeature feat, feat_sec;
            IFeatureClass fc_data = FunGDB.abre_ftclass(path_data);
            IFeatureClass fc_sec = FunGDB.abre_ftclass(path_secto);
            try
            {
                if ((fc_data == null) || (fc_sec == null))
                {
                    err_st = "Error al abrir las capas";
                    return false;
                }
                int isec = fc_data.FindField("SECTOR"), isecu = fc_data.FindField("SECUENCIA");
                int isec_s = fc_sec.FindField("SECTOR"), isecu_s = fc_sec.FindField("SECUENCIA");
                if ((isec < 0) || (isecu < 0) || (isec_s < 0) || (isecu_s < 0))
                {
                    err_st = "Faltan los campos SECTOR y/o SECUENCIA";
                    return false;
                }
                IFeatureCursor cursor = fc_data.Update(null, false);
                while ((feat = cursor.NextFeature()) != null)
                {
                    IRelationalOperator rel = (IRelationalOperator)feat.Shape;
                    IFeatureCursor cursor_sec = fc_sec.Search(null, false);
                    while ((feat_sec = cursor_sec.NextFeature()) != null)
                    {
                        if (rel.Equals(feat_sec.Shape))
                        {
                            feat.set_Value(isec, feat_sec.get_Value(isec_s));
                            feat.set_Value(isecu, feat_sec.get_Value(isecu_s));
                            cursor.UpdateFeature(feat);
                            break;
                        }
                    }
                    FunGDB.libera(cursor_sec);
                }
                FunGDB.libera(cursor);
                return true;
            }
            catch (Exception e)
            {
                err_st = e.Message;
                return false;
            }
            finally
            {
                FunGDB.libera(fc_data);
                FunGDB.libera(fc_sec);
            }
        }

        /// <summary>
        /// Exports the street axes of the network GDB that intersect geom into DirData as
        /// "Nw_" + fecha_hora + ext_shp. With rest_circ the restricted zone is left out of geom.
        /// </summary>
        public bool exporta_nw(IGeometry geom, IGeometry geom_rest, bool rest_circ, string fecha_hora, out IDatasetName shp_nw_name)
        {
            string mensaje;
            IGeometry geom_nw = geom;

            shp_nw_name = null;
            IFeatureClass fc = FunGDB.abre_ftclass(OliviaGlob.Paths.PathGdbNw, OliviaGlob.Capas.ftclass_ejes);
            if (fc == null)
            {
                err_st = "Error al abrir la red navegable " + OliviaGlob.Capas.ftclass_ejes;
                return false;
            }
            if (rest_circ)
                geom_nw = FunGDB.diferencia_geoms(geom, geom_rest);
            IQueryFilter filtro = dame_filt_inter(fc, "", geom_nw);
            FunGDB.libera(fc);
            if (!FunGDB.exporta(OliviaGlob.Paths.PathGdbNw, OliviaGlob.Capas.ftclass_ejes, OliviaGlob.Paths.DirData,
                "Nw_" + fecha_hora + ext_shp, filtro, out shp_nw_name, out mensaje))
            {
                err_st = "Error al exportar la red navegable. " + mensaje;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds the class as a layer to the main map (modo 2) or to the location map (modo 3) and
        /// colours it with one symbol per distinct SECTOR value. Returns the renderer, or null with
        /// err_st.
        /// </summary>
        public IUniqueValueRenderer pinta_sectores(string path_gdb, string clase, int modo)
        {
            try
            {
                IMap mapa = (modo == 2) ? dame_mapa(OliviaGlob.df_princip, null) : dame_mapa(OliviaGlob.df_secund, OliviaGlob.df_secund1);
                if (mapa == null)
                {
                    err_st = "No se encuentra el marco de datos en la plantilla";
                    return null;
                }
                IFeatureClass fc = FunGDB.abre_ftclass(path_gdb, clase);
                int ind = fc.FindField("SECTOR");
                if (ind < 0)
                {
                    err_st = "No existe la columna SECTOR en la capa " + clase;
                    return null;
                }

                //valores distintos de sector
                List<string> valores = new List<string>();
                IFeatureCursor cursor = fc.Search(null, false);
                IFeature f;
                while ((f = cursor.NextFeature()) != null)
                {
                    string val = Convert.ToString(f.get_Value(ind));
                    if (!valores.Contains(val))
                        valores.Add(val);
                }
                FunGDB.libera(cursor);

                IUniqueValueRenderer render = new UniqueValueRendererClass();
                render.FieldCount = 1;
                render.set_Field(0, "SECTOR");
                for (int i = 0; i < valores.Count; i++)
                    render.AddValue(valores[i], "SECTOR", dame_simbolo(fc.ShapeType, i, valores.Count));

                IGeoFeatureLayer capa = new FeatureLayerClass();
                capa.FeatureClass = fc;
                capa.Name = clase;
                capa.Renderer = (IFeatureRenderer)render;
                mapa.AddLayer(capa);
                ArcMap.Document.UpdateContents();
                return render;
            }
            catch (Exception e)
            {
                err_st = "Error al pintar los sectores de " + clase + ". " + e.Message;
                return null;
            }
        }

        /// <summary>
        /// Adds the control points of a route (path of their class) to the main map.
        /// </summary>
        public void ptos_control(string path)
        {
            try
            {
                IMap mapa = dame_mapa(OliviaGlob.df_princip, null);
                IFeatureLayer capa = new FeatureLayerClass();
                capa.FeatureClass = FunGDB.abre_ftclass(path);
                capa.Name = ((IDataset)capa.FeatureClass).Name;
                mapa.AddLayer(capa);
                ArcMap.Document.UpdateContents();
            }
            catch (Exception e)
            {
                err_st = "Error al añadir los puntos de control " + path + ". " + e.Message;
            }
        }

        /// <summary>
        /// Map of the document with either name, or null.
        /// </summary>
        private IMap dame_mapa(string nombre, string nombre1)
        {
            IMaps mapas = ArcMap.Document.Maps;
            for (int i = 0; i < mapas.Count; i++)
            {
                if (mapas[i].Name == nombre || (nombre1 != null && mapas[i].Name == nombre1))
                    return mapas[i];
            }
            return null;
        }

        /// <summary>
        /// Symbol of colour i of n: marker for points, line otherwise.
        /// </summary>
        private ISymbol dame_simbolo(esriGeometryType tipo, int i, int n)
        {
            int v = 255 * i / Math.Max(n, 1);
            IRgbColor color = new RgbColorClass();
            color.Red = 255 - v;
            color.Green = (2 * v) % 256;
            color.Blue = v;
            if (tipo == esriGeometryType.esriGeometryPoint)
            {
                ISimpleMarkerSymbol simb_pto = new SimpleMarkerSymbolClass();
                simb_pto.Color = color;
                return simb_pto;
            }
            ISimpleLineSymbol simb = new SimpleLineSymbolClass();
            simb.Color = color;
            simb.Width = 2;
            return simb;
        }
    }
}
