using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace OliviaAddIn
{
    /// <summary>
    /// Geodatabase and geometry helpers. Class paths are the workspace folder plus the class
    /// name; a class inside a feature dataset is opened from the GDB above it.
    /// </summary>
    public static class FunGDB
    {
        /// <summary>
        /// Releases a COM object of the host; other objects are left to the collector.
        /// </summary>
        public static void libera(object obj)
        {
            if ((obj != null) && Marshal.IsComObject(obj))
                Marshal.ReleaseComObject(obj);
        }

        public static IWorkspaceName abre_wsn(string path_gdb)
        {
            IWorkspaceName wsn = new WorkspaceNameClass();
            if (es_gdb(path_gdb))
                wsn.WorkspaceFactoryProgID = "esriDataSourcesGDB.FileGDBWorkspaceFactory";
            else
                wsn.WorkspaceFactoryProgID = "esriDataSourcesFile.ShapefileWorkspaceFactory";
            wsn.PathName = path_gdb;
            return wsn;
        }

        private static bool es_gdb(string path)
        {
            return path.TrimEnd('\\', '/').EndsWith(".gdb", StringComparison.OrdinalIgnoreCase);
        }

        private static IFeatureWorkspace abre_ws(string path_gdb)
        {
            IWorkspaceFactory fact;
            if (es_gdb(path_gdb))
                fact = new FileGDBWorkspaceFactoryClass();
            else
                fact = new ShapefileWorkspaceFactoryClass();
            return (IFeatureWorkspace)fact.OpenFromFile(path_gdb, 0);
        }

        /// <summary>
        /// Splits a class path into workspace and class name. A class in a feature dataset
        /// (gdb\dataset\clase) is opened from the gdb.
        /// </summary>
        private static void divide_path(string path, out string dir, out string clase)
        {
            string ruta = path.Replace('\\', '/').TrimEnd('/');
            dir = Path.GetDirectoryName(ruta);
            clase = Path.GetFileName(ruta);
            string padre = Path.GetDirectoryName(dir);
            if (!es_gdb(dir) && (padre != null) && es_gdb(padre))
                dir = padre;
        }

        public static IFeatureClass abre_ftclass(string path)
        {
            string dir, clase;
            try
            {
                divide_path(path, out dir, out clase);
                return abre_ftclass(dir, clase);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// With clase null, path_gdb is the path of the class itself. Null on error.
        /// </summary>
        public static IFeatureClass abre_ftclass(string path_gdb, string clase)
        {
            if (clase == null)
                return abre_ftclass(path_gdb);
            try
            {
                return abre_ws(path_gdb).OpenFeatureClass(clase);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static ITable dame_tabla_clase(string path)
        {
            string dir, clase;
            try
            {
                divide_path(path, out dir, out clase);
                return dame_tabla_clase(dir, clase);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static ITable dame_tabla_clase(string path_gdb, string clase)
        {
            if (clase == null)
                return dame_tabla_clase(path_gdb);
            try
            {
                return abre_ws(path_gdb).OpenTable(clase);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Rows of the class that match consulta (empty or null: all), or -1 on error.
        /// </summary>
        public static int cuenta_filas_ftclass(string path, string consulta)
        {
            return cuenta_filas(abre_ftclass(path), consulta);
        }

        public static int cuenta_filas_ftclass(string path_gdb, string clase, string consulta)
        {
            return cuenta_filas(abre_ftclass(path_gdb, clase), consulta);
        }

        private static int cuenta_filas(IFeatureClass fc, string consulta)
        {
            if (fc == null)
                return -1;
            try
            {
                IQueryFilter filtro = new QueryFilterClass();
                filtro.WhereClause = consulta;
                return fc.FeatureCount(filtro);
            }
            catch (Exception)
            {
                return -1;
            }
            finally
            {
                libera(fc);
            }
        }

        /// <summary>
        /// Names of the attribute fields (no geometry). error: 1 the table does not open, 2 its
        /// fields can't be read, 3 it has no fields, 4 the list can't be filled.
        /// </summary>
        public static string[] dame_campos_clase(string path, out int error)
        {
            IFields campos;
            List<string> lista = new List<string>();

            error = 0;
            ITable tabla = dame_tabla_clase(path);
            if (tabla == null)
            {
                error = 1;
                return null;
            }
            try
            {
                campos = tabla.Fields;
            }
            catch (Exception)
            {
                error = 2;
                return null;
            }
            if (campos.FieldCount == 0)
            {
                error = 3;
                return null;
            }
            try
            {
                for (int i = 0; i < campos.FieldCount; i++)
                {
                    if (campos.get_Field(i).Type != esriFieldType.esriFieldTypeGeometry)
                        lista.Add(campos.get_Field(i).Name);
                }
            }
            catch (Exception)
            {
                error = 4;
                return null;
            }
            finally
            {
                libera(tabla);
            }
            return lista.ToArray();
        }

        /// <summary>
        /// The field's value in every row matching consulta, in record order (so the n-th value
        /// belongs to the n-th id of dame_ids_consulta). error: 1 ids not read, 2 no rows, 3 the
        /// table does not open, 4 the values can't be read.
        /// </summary>
        public static string[] dame_valores_consulta(string path, string campo, string consulta, out int error)
        {
            error = 0;
            int[] ids = dame_ids_consulta(path, consulta, null);
            if (ids == null)
            {
                error = 1;
                return null;
            }
            if (ids.Length == 0)
            {
                error = 2;
                return null;
            }
            ITable tabla = dame_tabla_clase(path);
            if (tabla == null)
            {
                error = 3;
                return null;
            }
            string[] valores = new string[ids.Length];
            try
            {
                int ind = tabla.FindField(campo);
                for (int i = 0; i < ids.Length; i++)
                    valores[i] = tabla.GetRow(ids[i]).get_Value(ind).ToString();
            }
            catch (Exception)
            {
                error = 4;
                return null;
            }
            finally
            {
                libera(tabla);
            }
            return valores;
        }

        /// <summary>
        /// Distinct values of the field in the rows matching consulta, in order of first
        /// appearance; null on error. error: 1 ids not read, 2 the table does not open, 3 no such
        /// field, 4 the values can't be read.
        /// </summary>
        public static string[] dame_valunic_consulta(string path, string campo, string consulta, out int error)
        {
            error = 0;
            int[] ids = dame_ids_consulta(path, consulta, null);
            if (ids == null)
            {
                error = 1;
                return null;
            }
            ITable tabla = dame_tabla_clase(path);
            if (tabla == null)
            {
                error = 2;
                return null;
            }
            List<string> valores = new List<string>();
            try
            {
                int ind = tabla.FindField(campo);
                if (ind < 0)
                {
                    error = 3;
                    return null;
                }
                foreach (int id in ids)
                {
                    string val = tabla.GetRow(id).get_Value(ind).ToString();
                    if (!valores.Contains(val))
                        valores.Add(val);
                }
            }
            catch (Exception)
            {
                error = 4;
                return null;
            }
            finally
            {
                libera(tabla);
            }
            return valores.ToArray();
        }

        /// <summary>
        /// Filter with the where clause consulta; a spatial filter (intersects) when geom is given.
        /// </summary>
        public static IQueryFilter dame_filtro(IFeatureClass fc, string consulta, IGeometry geom)
        {
            IQueryFilter filtro;
            if (geom != null)
            {
                ISpatialFilter filtro_esp = new SpatialFilterClass();
                filtro_esp.Geometry = geom;
                filtro_esp.GeometryField = fc.ShapeFieldName;
                filtro_esp.SpatialRel = esriSpatialRelEnum.esriSpatialRelIntersects;
                filtro = filtro_esp;
            }
            else
                filtro = new QueryFilterClass();
            filtro.WhereClause = consulta;
            return filtro;
        }

        /// <summary>
        /// Object ids of the rows matching consulta (and intersecting geom if given), in record
        /// order; null on error.
        /// </summary>
        public static int[] dame_ids_consulta(string path, string consulta, IGeometry geom)
        {
            IFeatureCursor cursor;
            IFeature feat;
            IQueryFilter filtro;
            List<int> ids = new List<int>();

            IFeatureClass fc = abre_ftclass(path);
            if (fc == null)
                return null;
            try
            {
                filtro = dame_filtro(fc, consulta, geom);
                cursor = fc.Search(filtro, true);
                while ((feat = cursor.NextFeature()) != null)
                    ids.Add(feat.OID);
                libera(cursor);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                libera(fc);
            }
            return ids.ToArray();
        }

        public static bool is_str_field(string path, string campo)
        {
            ITable tabla = dame_tabla_clase(path);
            if (tabla == null)
                return false;
            int ind = tabla.FindField(campo);
            bool is_str = (ind >= 0) && (tabla.Fields.get_Field(ind).Type == esriFieldType.esriFieldTypeString);
            libera(tabla);
            return is_str;
        }

        /// <summary>
        /// Browses for a file GDB; null when cancelled or when it does not open. With
        /// message_noseleccion, a cancel asks it first and No browses again.
        /// </summary>
        public static IWorkspace selec_gdb(string title, int wnd_handle, string message_noseleccion)
        {
            IGxObject obj = selec_obj(title, wnd_handle, new GxFilterFileGeodatabasesClass(), message_noseleccion);
            if (obj == null)
                return null;
            try
            {
                IWorkspaceFactory fact = new FileGDBWorkspaceFactoryClass();
                return fact.OpenFromFile(obj.FullName, wnd_handle);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Browses for a feature class; its full path, or null when cancelled (asked as in selec_gdb).
        /// </summary>
        public static string selec_ftcls(string title, int wnd_handle, string message_noseleccion)
        {
            IGxObject obj = selec_obj(title, wnd_handle, new GxFilterFeatureClassesClass(), message_noseleccion);
            if (obj == null)
                return null;
            return obj.FullName;
        }

        private static IGxObject selec_obj(string title, int wnd_handle, IGxObjectFilter filtro, string message_noseleccion)
        {
            IEnumGxObject sel;
            IGxDialog dlg = new GxDialogClass();
            dlg.Title = title;
            dlg.ObjectFilter = filtro;
            while (!dlg.DoModalOpen(wnd_handle, out sel) || (sel == null))
            {
                if ((message_noseleccion == null) || (MessageBox.Show(message_noseleccion, "Olivia", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No))
                    return null;
            }
            return sel.Next();
        }

        /// <summary>
        /// Sets the coordinate system code on geom.
        /// </summary>
        public static IGeometry reproyecta(IGeometry geom, int coorsys)
        {
            if (geom == null)
                return null;
            ISpatialReferenceFactory fact = new SpatialReferenceEnvironmentClass();
            geom.Project(fact.CreateSpatialReference(coorsys));
            return geom;
        }

        /// <summary>
        /// Union; a null side gives the other.
        /// </summary>
        public static IGeometry une_geoms(IGeometry geom1, IGeometry geom2)
        {
            if (geom1 == null)
                return geom2;
            if (geom2 == null)
                return geom1;
            return ((ITopologicalOperator)geom1).Union(geom2);
        }

        /// <summary>
        /// Intersection of two polygons; a null side gives the other.
        /// </summary>
        public static IGeometry intersec_geoms(IGeometry geom1, IGeometry geom2)
        {
            if (geom1 == null)
                return geom2;
            if (geom2 == null)
                return geom1;
            return ((ITopologicalOperator)geom1).Intersect(geom2, esriGeometryDimension.esriGeometry2Dimension);
        }

        /// <summary>
        /// geom1 minus geom2; a null geom2 leaves geom1.
        /// </summary>
        public static IGeometry diferencia_geoms(IGeometry geom1, IGeometry geom2)
        {
            if ((geom1 == null) || (geom2 == null))
                return geom1;
            return ((ITopologicalOperator)geom1).Difference(geom2);
        }

        /// <summary>
        /// Polygon of the class's extent; null on error or with no features.
        /// </summary>
        public static IGeometry dame_geom_envelope(string path)
        {
            IFeatureClass fc = abre_ftclass(path);
            if (fc == null)
                return null;
            try
            {
                IEnvelope env = ((IGeoDataset)fc).Extent;
                if (env.IsEmpty)
                    return null;
                return polig_env(env);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                libera(fc);
            }
        }

        private static IGeometry polig_env(IEnvelope env)
        {
            IPolygon polig = new PolygonClass();
            ((ISegmentCollection)polig).SetRectangle(env);
            polig.SpatialReference = env.SpatialReference;
            return polig;
        }

        /// <summary>
        /// Envelope polygon of geom grown to include the point (x, y).
        /// </summary>
        public static IGeometry amplia_geom(IGeometry geom, double x, double y)
        {
            IPoint pto = new PointClass();
            pto.PutCoords(x, y);
            IEnvelope env = geom.Envelope;
            env.Union(pto.Envelope);
            return polig_env(env);
        }

        public static bool is_pto_in_geom(double x, double y, IGeometry geom)
        {
            IPoint pto = new PointClass();
            pto.PutCoords(x, y);
            return ((IRelationalOperator)geom).Contains(pto);
        }

        /// <summary>
        /// Copies the features of the class that pass filtro into the shapefile nom_shp (name with
        /// ".shp") in dir_out. With clase null, path_gdb is the path of the class.
        /// </summary>
        public static bool exporta(string path_gdb, string clase, string dir_out, string nom_shp, IQueryFilter filtro, out IDatasetName shp_name, out string mensaje)
        {
            shp_name = null;
            mensaje = "";
            IFeatureClass fc = abre_ftclass(path_gdb, clase);
            if (fc == null)
            {
                mensaje = "Error al abrir la clase " + (clase == null ? path_gdb : clase);
                return false;
            }
            try
            {
                IFeatureClassName name_orig = (IFeatureClassName)((IDataset)fc).FullName;
                IFeatureClassName name_dest = new FeatureClassName();
                IDatasetName dataset_dest = (IDatasetName)name_dest;
                dataset_dest.Name = nom_shp;
                dataset_dest.WorkspaceName = abre_wsn(dir_out);

                IFeatureDataConverter conv = new FeatureDataConverterClass();
                conv.ConvertFeatureClass(name_orig, filtro, null, name_dest, null, null, "", 1000, 0);
                shp_name = dataset_dest;
                return true;
            }
            catch (Exception e)
            {
                mensaje = "Error al exportar " + nom_shp + ": " + e.Message;
                return false;
            }
            finally
            {
                libera(fc);
            }
        }
    }
}
