// Stand-in for the GIS host's geodatabase API (ESRI.ArcGIS.Geodatabase, and esriSystem.IName):
// only the members the add-in calls. A workspace is a folder (a file GDB is a folder ending in
// .gdb), a feature class is a shapefile in it, a feature dataset is a subfolder. Object ids are
// 1-based record numbers. Where clauses go through System.Data.DataTable.Select, spatial filters
// through NetTopologySuite. Spatial references are plain codes, kept as the text of the .prj file.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using NetTopologySuite.IO.Esri;
using EsriShp = NetTopologySuite.IO.Esri.ShapeType;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;
using NG = NetTopologySuite.Geometries;

namespace ESRI.ArcGIS.esriSystem
{
    public interface IName
    {
        object Open();
    }
}

namespace ESRI.ArcGIS.Geodatabase
{
    public enum esriDatasetType
    {
        esriDTAny = 1, esriDTFeatureDataset = 4, esriDTFeatureClass = 5
    }

    public enum esriFieldType
    {
        esriFieldTypeInteger = 1, esriFieldTypeDouble = 3,
        esriFieldTypeString = 4, esriFieldTypeDate = 5, esriFieldTypeOID = 6, esriFieldTypeGeometry = 7
    }

    public enum esriSpatialRelEnum
    {
        esriSpatialRelIntersects = 1, esriSpatialRelEnvelopeIntersects = 2, esriSpatialRelWithin = 7,
        esriSpatialRelContains = 8
    }

    public interface IWorkspaceFactory
    {
        IWorkspace OpenFromFile(string fileName, int hWnd);
    }

    public interface IWorkspace
    {
        string PathName { get; }
        IEnumDataset get_Datasets(esriDatasetType datasetType);
        IEnumDatasetName get_DatasetNames(esriDatasetType datasetType);
    }

    public interface IFeatureWorkspace
    {
        IFeatureClass OpenFeatureClass(string name);
        ITable OpenTable(string name);
    }

    public interface IDataset
    {
        string Name { get; }
        IName FullName { get; }
        IEnumDataset Subsets { get; }
    }

    public interface IEnumDataset
    {
        IDataset Next();
    }

    public interface IWorkspaceName
    {
        string PathName { get; set; }
        string WorkspaceFactoryProgID { get; set; }
    }

    public interface IDatasetName
    {
        string Name { get; set; }
        IWorkspaceName WorkspaceName { get; set; }
        IEnumDatasetName SubsetNames { get; }
    }

    public interface IEnumDatasetName
    {
        IDatasetName Next();
    }

    public interface IFeatureClassName { }
    public interface IFeatureDatasetName { }
    public interface IGeometryDef { }
    public interface IEnumInvalidObject { }

    public interface IFeatureDataConverter
    {
        IEnumInvalidObject ConvertFeatureClass(IFeatureClassName inputDatasetName, IQueryFilter inputQueryFilter,
            IFeatureDatasetName outputFDatasetName, IFeatureClassName outputFClassName, IGeometryDef outputGeometryDef,
            IFields outputFields, string configKey, int FlushInterval, int parentHWND);
    }

    public interface IField
    {
        string Name { get; }
        esriFieldType Type { get; }
    }

    public interface IFields
    {
        int FieldCount { get; }
        IField get_Field(int index);
        int FindField(string name);
    }

    public interface IClass
    {
        IFields Fields { get; }
        int FindField(string name);
    }

    public interface ITable : IClass
    {
        int RowCount(IQueryFilter queryFilter);
        IRow GetRow(int oid);
    }

    public interface IFeatureClass : IClass
    {
        esriGeometryType ShapeType { get; }
        string ShapeFieldName { get; }
        string OIDFieldName { get; }
        int FeatureCount(IQueryFilter queryFilter);
        IFeature GetFeature(int oid);
        IFeatureCursor Search(IQueryFilter queryFilter, bool recycling);
        IFeatureCursor Update(IQueryFilter queryFilter, bool recycling);
    }

    public interface IGeoDataset
    {
        IEnvelope Extent { get; }
        ISpatialReference SpatialReference { get; }
    }

    public interface IRow
    {
        int OID { get; }
        object get_Value(int index);
        void set_Value(int index, object value);
        void Store();
    }

    public interface IFeature : IRow
    {
        IGeometry Shape { get; }
    }

    public interface IFeatureCursor
    {
        IFeature NextFeature();
        void UpdateFeature(IFeature feature);
        void DeleteFeature();
    }

    public interface IQueryFilter
    {
        string WhereClause { get; set; }
    }

    public interface ISpatialFilter : IQueryFilter
    {
        IGeometry Geometry { get; set; }
        string GeometryField { get; set; }
        esriSpatialRelEnum SpatialRel { get; set; }
    }

    public class QueryFilterClass : IQueryFilter
    {
        public string WhereClause { get; set; } = "";
    }

    public class SpatialFilterClass : QueryFilterClass, ISpatialFilter
    {
        public IGeometry Geometry { get; set; }
        public string GeometryField { get; set; }
        public esriSpatialRelEnum SpatialRel { get; set; } = esriSpatialRelEnum.esriSpatialRelIntersects;
    }

    internal static class Rutas
    {
        /// <summary>Full path with the local separator (the add-in joins paths with '\').</summary>
        public static string Norm(string p)
        {
            return Path.GetFullPath(p.Replace('\\', '/')).TrimEnd('/', '\\');
        }

        /// <summary>Class name without the .shp extension.</summary>
        public static string Clase(string nombre)
        {
            return nombre.EndsWith(".shp", StringComparison.OrdinalIgnoreCase) ? nombre.Substring(0, nombre.Length - 4) : nombre;
        }
    }

    public class WorkspaceNameClass : IWorkspaceName, IName
    {
        public string PathName { get; set; }
        public string WorkspaceFactoryProgID { get; set; }
        /// <summary>
        /// WorkspaceFactoryProgID is not read here, and every path opens as a folder workspace,
        /// whereas ArcObjects uses it to choose the factory that opens the path.
        /// </summary>
        public object Open() { return new GdbWorkspace(PathName); }
    }

    public class FeatureClassName : IFeatureClassName, IDatasetName, IName
    {
        public string Name { get; set; }
        public IWorkspaceName WorkspaceName { get; set; }
        public IEnumDatasetName SubsetNames { get { return new EnumDatasetName(new List<IDatasetName>()); } }
        public object Open() { return new GdbWorkspace(WorkspaceName.PathName).OpenFeatureClass(Name); }
    }

    public class FeatureDatasetNameClass : IFeatureDatasetName, IDatasetName, IName
    {
        public string Name { get; set; }
        public IWorkspaceName WorkspaceName { get; set; }

        public IEnumDatasetName SubsetNames
        {
            get
            {
                string dir = Path.Combine(Rutas.Norm(WorkspaceName.PathName), Name);
                return new EnumDatasetName(Directory.GetFiles(dir, "*.shp").OrderBy(f => f).Select(f =>
                    (IDatasetName)new FeatureClassName { Name = Path.GetFileNameWithoutExtension(f), WorkspaceName = WorkspaceName }).ToList());
            }
        }

        public object Open() { return new FeatureDatasetFolder(new GdbWorkspace(WorkspaceName.PathName), Name); }
    }

    internal class EnumDatasetName : IEnumDatasetName
    {
        readonly List<IDatasetName> lista;
        int i = 0;
        public EnumDatasetName(List<IDatasetName> l) { lista = l; }
        public IDatasetName Next() { return i < lista.Count ? lista[i++] : null; }
    }

    internal class EnumDataset : IEnumDataset
    {
        readonly List<IDataset> lista;
        int i = 0;
        public EnumDataset(List<IDataset> l) { lista = l; }
        public IDataset Next() { return i < lista.Count ? lista[i++] : null; }
    }

    internal class EnumInvalidObject : IEnumInvalidObject { }

    /// <summary>A workspace: a folder of shapefiles, with feature datasets as subfolders.</summary>
    public class GdbWorkspace : IWorkspace, IFeatureWorkspace, IDataset
    {
        public GdbWorkspace(string path)
        {
            PathName = Rutas.Norm(path);
            if (!Directory.Exists(PathName))
                throw new COMException("No se puede abrir el espacio de trabajo " + path);
        }

        public string PathName { get; private set; }
        public string Name { get { return Path.GetFileName(PathName); } }
        public IName FullName { get { return new WorkspaceNameClass { PathName = PathName }; } }
        public IEnumDataset Subsets { get { return get_Datasets(esriDatasetType.esriDTAny); } }

        public IEnumDataset get_Datasets(esriDatasetType datasetType)
        {
            var l = new List<IDataset>();
            if (datasetType != esriDatasetType.esriDTFeatureClass)
                l.AddRange(Directory.GetDirectories(PathName).OrderBy(d => d).Select(d => (IDataset)new FeatureDatasetFolder(this, Path.GetFileName(d))));
            if (datasetType != esriDatasetType.esriDTFeatureDataset)
                l.AddRange(Directory.GetFiles(PathName, "*.shp").OrderBy(f => f).Select(f => (IDataset)new ShpFeatureClass(this, f)));
            return new EnumDataset(l);
        }

        public IEnumDatasetName get_DatasetNames(esriDatasetType datasetType)
        {
            var wsn = (IWorkspaceName)FullName;
            var l = new List<IDatasetName>();
            if (datasetType != esriDatasetType.esriDTFeatureClass)
                l.AddRange(Directory.GetDirectories(PathName).OrderBy(d => d).Select(d => (IDatasetName)new FeatureDatasetNameClass { Name = Path.GetFileName(d), WorkspaceName = wsn }));
            if (datasetType != esriDatasetType.esriDTFeatureDataset)
                l.AddRange(Directory.GetFiles(PathName, "*.shp").OrderBy(f => f).Select(f => (IDatasetName)new FeatureClassName { Name = Path.GetFileNameWithoutExtension(f), WorkspaceName = wsn }));
            return new EnumDatasetName(l);
        }

        /// <summary>Finds the class in the folder or in one of its feature datasets.</summary>
        public IFeatureClass OpenFeatureClass(string name)
        {
            string fich = Rutas.Clase(name) + ".shp";
            string path = Path.Combine(PathName, fich);
            if (!File.Exists(path))
                path = Directory.GetDirectories(PathName).Select(d => Path.Combine(d, fich)).FirstOrDefault(File.Exists);
            if (path == null)
                throw new COMException("No se encuentra la clase " + name + " en " + PathName);
            return new ShpFeatureClass(this, path);
        }

        public ITable OpenTable(string name) { return (ITable)OpenFeatureClass(name); }
    }

    /// <summary>A feature dataset: a subfolder of the workspace.</summary>
    internal class FeatureDatasetFolder : IDataset
    {
        readonly GdbWorkspace ws;
        public FeatureDatasetFolder(GdbWorkspace w, string nombre) { ws = w; Name = nombre; }
        public string Name { get; private set; }
        public IName FullName { get { return new FeatureDatasetNameClass { Name = Name, WorkspaceName = (IWorkspaceName)ws.FullName }; } }

        public IEnumDataset Subsets
        {
            get
            {
                return new EnumDataset(Directory.GetFiles(Path.Combine(ws.PathName, Name), "*.shp").OrderBy(f => f)
                    .Select(f => (IDataset)new ShpFeatureClass(ws, f)).ToList());
            }
        }
    }

    internal class Campo : IField
    {
        public Campo(string n, esriFieldType t, int len) { Name = n; Type = t; Length = len; }
        public string Name { get; private set; }
        public esriFieldType Type { get; private set; }
        public int Length { get; private set; }

        public Type TipoNet
        {
            get
            {
                switch (Type)
                {
                    case esriFieldType.esriFieldTypeInteger: return typeof(int);
                    case esriFieldType.esriFieldTypeDouble: return typeof(double);
                    case esriFieldType.esriFieldTypeDate: return typeof(DateTime);
                    default: return typeof(string);
                }
            }
        }

        /// <summary>Value converted to the field's type; null stays null.</summary>
        public object Convierte(object v)
        {
            if (v == null || v is DBNull) return null;
            if (Type == esriFieldType.esriFieldTypeString) return Convert.ToString(v, CultureInfo.InvariantCulture);
            return Convert.ChangeType(v, TipoNet, CultureInfo.InvariantCulture);
        }

        public DbfField Dbf()
        {
            if (Type == esriFieldType.esriFieldTypeString) return new DbfCharacterField(Name, Length > 0 ? Length : 254);
            return DbfField.Create(Name, TipoNet);
        }
    }

    internal class Campos : IFields
    {
        public readonly List<IField> lista;
        public Campos(List<IField> l) { lista = l; }
        public int FieldCount { get { return lista.Count; } }
        public IField get_Field(int index) { return lista[index]; }
        public int FindField(string name) { return lista.FindIndex(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)); }
    }

    internal class Fila
    {
        public object[] vals;
        public NG.Geometry geo;
    }

    /// <summary>
    /// A feature class read from a shapefile. Fields: 0 the object id (FID), 1 the shape, then
    /// the attributes. Every stored change rewrites the shapefile.
    /// </summary>
    public class ShpFeatureClass : IFeatureClass, ITable, IDataset, IGeoDataset
    {
        readonly GdbWorkspace ws;
        internal readonly string path;
        internal List<Campo> atrs = new List<Campo>();
        internal List<Fila> filas = new List<Fila>();
        internal esriGeometryType tipo;
        internal int code;

        internal ShpFeatureClass(GdbWorkspace w, string path_shp)
        {
            ws = w;
            path = path_shp;
            using (var r = Shapefile.OpenRead(path))
            {
                tipo = Tipo(r.ShapeType);
                foreach (DbfField f in r.Fields)
                {
                    esriFieldType t = esriFieldType.esriFieldTypeString;
                    if (f is DbfNumericInt32Field) t = esriFieldType.esriFieldTypeInteger;
                    else if (f is DbfNumericInt64Field || f is DbfNumericDoubleField || f is DbfFloatField || f is DbfNumericDecimalField)
                        t = esriFieldType.esriFieldTypeDouble;
                    else if (f is DbfDateField) t = esriFieldType.esriFieldTypeDate;
                    atrs.Add(new Campo(f.Name, t, f.Length));
                }
                while (r.Read(out bool borrado))
                {
                    if (borrado) continue;
                    var fila = new Fila { geo = r.Geometry, vals = new object[atrs.Count] };
                    for (int i = 0; i < atrs.Count; i++)
                        fila.vals[i] = atrs[i].Convierte(r.Fields[i].Value);
                    filas.Add(fila);
                }
            }
            string prj = Path.ChangeExtension(path, ".prj");
            if (File.Exists(prj)) int.TryParse(File.ReadAllText(prj).Trim(), out code);
        }

        static esriGeometryType Tipo(EsriShp t)
        {
            string s = t.ToString();
            if (s.StartsWith("Point")) return esriGeometryType.esriGeometryPoint;
            if (s.StartsWith("PolyLine")) return esriGeometryType.esriGeometryPolyline;
            return esriGeometryType.esriGeometryPolygon;
        }

        /// <summary>Writes a shapefile with these fields and rows (also used by the data converter).</summary>
        internal static void Escribe(string path_shp, List<Campo> atrs, esriGeometryType tipo, int code, IEnumerable<Fila> filas)
        {
            EsriShp st = tipo == esriGeometryType.esriGeometryPoint ? EsriShp.Point :
                tipo == esriGeometryType.esriGeometryPolyline ? EsriShp.PolyLine : EsriShp.Polygon;
            var opc = new ShapefileWriterOptions(st, atrs.Select(c => c.Dbf()).ToArray());
            using (var w = Shapefile.OpenWrite(path_shp, opc))
            {
                foreach (Fila f in filas)
                {
                    w.Geometry = f.geo;
                    for (int i = 0; i < atrs.Count; i++) w.Fields[i].Value = f.vals[i];
                    w.Write();
                }
            }
            string prj = Path.ChangeExtension(path_shp, ".prj");
            if (code > 0) File.WriteAllText(prj, code.ToString());
            else if (File.Exists(prj)) File.Delete(prj);
        }

        internal void Guarda() { Escribe(path, atrs, tipo, code, filas); }

        internal ISpatialReference Sr { get { return code > 0 ? new SpatialReferenceEnvironmentClass().CreateSpatialReference(code) : null; } }

        /// <summary>Rows that pass the where clause and the spatial filter, in record order.</summary>
        internal List<Fila> Selecciona(IQueryFilter q)
        {
            List<Fila> sel = filas.ToList();
            if (q != null && !string.IsNullOrWhiteSpace(q.WhereClause))
            {
                var dt = new DataTable();
                dt.Columns.Add(OIDFieldName, typeof(int));
                foreach (Campo c in atrs) dt.Columns.Add(c.Name, c.TipoNet);
                for (int i = 0; i < filas.Count; i++)
                    dt.Rows.Add(new object[] { i + 1 }.Concat(filas[i].vals.Select(v => v ?? DBNull.Value)).ToArray());
                sel = dt.Select(q.WhereClause, OIDFieldName + " ASC").Select(r => filas[(int)r[0] - 1]).ToList();
            }
            var sf = q as ISpatialFilter;
            if (sf != null && sf.Geometry != null)
            {
                NG.Geometry g = GeometriaNts.A_Nts(sf.Geometry);
                sel = sel.Where(f => f.geo != null && Cumple(g, f.geo, sf.SpatialRel)).ToList();
            }
            return sel;
        }

        static bool Cumple(NG.Geometry g, NG.Geometry geo, esriSpatialRelEnum rel)
        {
            switch (rel)
            {
                case esriSpatialRelEnum.esriSpatialRelEnvelopeIntersects: return g.EnvelopeInternal.Intersects(geo.EnvelopeInternal);
                case esriSpatialRelEnum.esriSpatialRelContains: return g.Covers(geo);
                case esriSpatialRelEnum.esriSpatialRelWithin: return g.CoveredBy(geo);
                default: return g.Intersects(geo);
            }
        }

        public string Name { get { return Path.GetFileNameWithoutExtension(path); } }
        public IName FullName { get { return new FeatureClassName { Name = Name, WorkspaceName = (IWorkspaceName)ws.FullName }; } }
        public IEnumDataset Subsets { get { return new EnumDataset(new List<IDataset>()); } }

        public esriGeometryType ShapeType { get { return tipo; } }
        public string ShapeFieldName { get { return "Shape"; } }
        public string OIDFieldName { get { return "FID"; } }

        public IFields Fields
        {
            get
            {
                var l = new List<IField> { new Campo(OIDFieldName, esriFieldType.esriFieldTypeOID, 4), new Campo(ShapeFieldName, esriFieldType.esriFieldTypeGeometry, 0) };
                l.AddRange(atrs);
                return new Campos(l);
            }
        }

        public int FindField(string name) { return Fields.FindField(name); }

        public IEnvelope Extent
        {
            get
            {
                var e = new NG.Envelope();
                foreach (Fila f in filas) if (f.geo != null) e.ExpandToInclude(f.geo.EnvelopeInternal);
                var env = new EnvelopeClass();
                if (!e.IsNull) env.PutCoords(e.MinX, e.MinY, e.MaxX, e.MaxY);
                env.SpatialReference = Sr;
                return env;
            }
        }

        public ISpatialReference SpatialReference { get { return Sr; } }

        public int FeatureCount(IQueryFilter queryFilter) { return Selecciona(queryFilter).Count; }
        public int RowCount(IQueryFilter queryFilter) { return Selecciona(queryFilter).Count; }
        /// <summary>
        /// An id outside 1..row count raises the list's ArgumentOutOfRangeException here, not the
        /// COM error ArcObjects raises for a missing object id.
        /// </summary>
        public IFeature GetFeature(int oid) { return new ShpFeature(this, filas[oid - 1]); }
        public IRow GetRow(int oid) { return GetFeature(oid); }
        /// <summary>
        /// Recycling is ignored in this stub, for Search and for Update alike: each NextFeature
        /// builds a new feature object holding its own copy of the row. In ArcObjects, a recycling
        /// cursor hands back one reused feature object.
        /// </summary>
        public IFeatureCursor Search(IQueryFilter queryFilter, bool recycling) { return new ShpCursor(this, Selecciona(queryFilter)); }
        public IFeatureCursor Update(IQueryFilter queryFilter, bool recycling) { return new ShpCursor(this, Selecciona(queryFilter)); }
    }

    /// <summary>A feature: a copy of a row's values; Store writes them back.</summary>
    internal class ShpFeature : IFeature
    {
        readonly ShpFeatureClass fc;
        internal readonly Fila fila;
        readonly object[] vals;
        IGeometry shape;

        public ShpFeature(ShpFeatureClass c, Fila f)
        {
            fc = c;
            fila = f;
            vals = (object[])f.vals.Clone();
            shape = f.geo == null ? null : GeometriaNts.De_Nts(f.geo, c.tipo, c.Sr);
        }

        /// <summary>
        /// Here the id is the row's current position, so deleting a feature renumbers every later
        /// one, and a deleted feature reports 0. ArcObjects keeps object ids fixed.
        /// </summary>
        public int OID { get { return fc.filas.IndexOf(fila) + 1; } }
        public IGeometry Shape { get { return shape; } set { shape = value; } }

        public object get_Value(int index)
        {
            if (index == 0) return OID;
            if (index == 1) return Shape;
            return vals[index - 2] ?? DBNull.Value;
        }

        public void set_Value(int index, object value)
        {
            if (index == 1) Shape = (IGeometry)value;
            else if (index > 1) vals[index - 2] = fc.atrs[index - 2].Convierte(value);
        }

        public void Store()
        {
            if (!fc.filas.Contains(fila)) throw new COMException("La entidad ya no existe");
            fila.vals = (object[])vals.Clone();
            fila.geo = shape == null ? null : GeometriaNts.A_Nts(shape);
            fc.Guarda();
        }

        public void Delete()
        {
            fc.filas.Remove(fila);
            fc.Guarda();
        }
    }

    internal class ShpCursor : IFeatureCursor
    {
        readonly ShpFeatureClass fc;
        readonly List<Fila> sel;
        int i = 0;
        ShpFeature actual = null;

        public ShpCursor(ShpFeatureClass c, List<Fila> l) { fc = c; sel = l; }

        public IFeature NextFeature()
        {
            actual = i < sel.Count ? new ShpFeature(fc, sel[i++]) : null;
            return actual;
        }

        public void UpdateFeature(IFeature feature) { feature.Store(); }
        public void DeleteFeature() { actual.Delete(); }
    }

    /// <summary>Copies the features of a class that pass a filter into a new shapefile.</summary>
    public class FeatureDataConverterClass : IFeatureDataConverter
    {
        /// <summary>
        /// The output always takes the input's attribute fields, geometry type and spatial
        /// reference code. outputGeometryDef, outputFields, configKey and FlushInterval are
        /// ignored, and the returned enumeration is always empty. ArcObjects builds the output
        /// schema from outputFields and lists the features it could not convert.
        /// </summary>
        public IEnumInvalidObject ConvertFeatureClass(IFeatureClassName inputDatasetName, IQueryFilter inputQueryFilter,
            IFeatureDatasetName outputFDatasetName, IFeatureClassName outputFClassName, IGeometryDef outputGeometryDef,
            IFields outputFields, string configKey, int FlushInterval, int parentHWND)
        {
            var fc = (ShpFeatureClass)((IName)inputDatasetName).Open();
            var dest = (IDatasetName)outputFClassName;
            string dir = Rutas.Norm(dest.WorkspaceName.PathName);
            if (outputFDatasetName != null)
                dir = Path.Combine(dir, ((IDatasetName)outputFDatasetName).Name);
            Directory.CreateDirectory(dir);
            ShpFeatureClass.Escribe(Path.Combine(dir, Rutas.Clase(dest.Name) + ".shp"), fc.atrs, fc.tipo, fc.code, fc.Selecciona(inputQueryFilter));
            return new EnumInvalidObject();
        }
    }
}
