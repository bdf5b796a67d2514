// Stand-in for the GIS host's geometry API (ESRI.ArcGIS.Geometry): only the members the add-in
// calls, computed with NetTopologySuite. Spatial references are plain codes: Project only
// stamps the code, nothing is reprojected.
using System;
using System.Collections.Generic;
using System.Linq;
using NG = NetTopologySuite.Geometries;

namespace ESRI.ArcGIS.Geometry
{
    public enum esriGeometryType
    {
        esriGeometryPoint = 1, esriGeometryPolyline = 3, esriGeometryPolygon = 4, esriGeometryEnvelope = 5
    }

    public enum esriGeometryDimension
    {
        esriGeometry1Dimension = 2, esriGeometry2Dimension = 4
    }

    public interface ISpatialReference
    {
        int FactoryCode { get; }
    }

    public interface ISpatialReferenceFactory
    {
        ISpatialReference CreateSpatialReference(int factoryCode);
    }

    /// <summary>A spatial reference is its code only.</summary>
    public class SpatialReferenceEnvironmentClass : ISpatialReferenceFactory
    {
        /// <summary>
        /// Any integer gives a reference here, carrying only that code, while ArcObjects raises an
        /// error for a code it does not know and returns a full coordinate system object.
        /// </summary>
        public ISpatialReference CreateSpatialReference(int factoryCode) { return new CodigoSr(factoryCode); }
    }

    internal class CodigoSr : ISpatialReference
    {
        public CodigoSr(int code) { FactoryCode = code; }
        public int FactoryCode { get; private set; }
    }

    public interface IGeometry
    {
        esriGeometryType GeometryType { get; }
        bool IsEmpty { get; }
        IEnvelope Envelope { get; }
        ISpatialReference SpatialReference { get; set; }
        void Project(ISpatialReference sr);
    }

    public interface IPoint : IGeometry
    {
        double X { get; set; }
        double Y { get; set; }
        void PutCoords(double x, double y);
    }

    public interface IEnvelope : IGeometry
    {
        double XMin { get; set; }
        double YMin { get; set; }
        double XMax { get; set; }
        double YMax { get; set; }
        double Width { get; set; }
        double Height { get; set; }
        void PutCoords(double xmin, double ymin, double xmax, double ymax);
        void CenterAt(IPoint p);
        void Union(IEnvelope other);
    }

    public interface ICurve : IGeometry
    {
        double Length { get; }
    }

    public interface IPolyline : ICurve { }

    public interface IArea
    {
        double Area { get; }
    }

    public interface IPolygon : ICurve { }

    public interface IPointCollection
    {
        void AddPoint(IPoint p, object before = null, object after = null);
    }

    public interface ISegmentCollection
    {
        void SetRectangle(IEnvelope env);
    }

    public interface ITopologicalOperator
    {
        IGeometry Union(IGeometry other);
        IGeometry Intersect(IGeometry other, esriGeometryDimension resultDimension);
        IGeometry Difference(IGeometry other);
    }

    public interface IRelationalOperator
    {
        bool Contains(IGeometry other);
        bool Disjoint(IGeometry other);
        bool Equals(IGeometry other);
    }

    /// <summary>
    /// Common part of the stand-in geometries: each one is an NTS geometry (Nts) plus a code.
    /// </summary>
    public abstract class GeometriaNts : IGeometry, ITopologicalOperator, IRelationalOperator
    {
        internal static readonly NG.GeometryFactory Fab = new NG.GeometryFactory();

        public abstract NG.Geometry Nts { get; }
        public abstract esriGeometryType GeometryType { get; }
        public ISpatialReference SpatialReference { get; set; }
        public virtual bool IsEmpty { get { return Nts.IsEmpty; } }

        public IEnvelope Envelope
        {
            get
            {
                var env = new EnvelopeClass();
                if (!IsEmpty)
                {
                    var e = Nts.EnvelopeInternal;
                    env.PutCoords(e.MinX, e.MinY, e.MaxX, e.MaxY);
                }
                env.SpatialReference = SpatialReference;
                return env;
            }
        }

        public void Project(ISpatialReference sr) { SpatialReference = sr; }

        /// <summary>NTS geometry of any stand-in geometry.</summary>
        public static NG.Geometry A_Nts(IGeometry g) { return ((GeometriaNts)g).Nts; }

        /// <summary>Wraps an NTS geometry in the stand-in class of its type (tipo when empty).</summary>
        public static IGeometry De_Nts(NG.Geometry g, esriGeometryType tipo, ISpatialReference sr = null)
        {
            GeometriaNts res;
            if (!g.IsEmpty)
            {
                if (g.Dimension == NG.Dimension.Surface) tipo = esriGeometryType.esriGeometryPolygon;
                else if (g.Dimension == NG.Dimension.Curve) tipo = esriGeometryType.esriGeometryPolyline;
                else tipo = esriGeometryType.esriGeometryPoint;
            }
            switch (tipo)
            {
                case esriGeometryType.esriGeometryPoint:
                    var p = new PointClass();
                    // A multi-point result keeps only its first coordinate in this stub, while
                    // ArcObjects returns a Multipoint holding every point.
                    if (!g.IsEmpty) p.PutCoords(g.Coordinate.X, g.Coordinate.Y);
                    res = p;
                    break;
                case esriGeometryType.esriGeometryPolyline: res = new PolylineClass(g); break;
                default: res = new PolygonClass(g); break;
            }
            res.SpatialReference = sr;
            return res;
        }

        /// <summary>Keeps the parts of g of the given dimension.</summary>
        internal static NG.Geometry Partes(NG.Geometry g, NG.Dimension dim)
        {
            var partes = new List<NG.Geometry>();
            Aplana(g, dim, partes);
            if (partes.Count == 0) return Fab.CreateGeometryCollection();
            return Fab.BuildGeometry(partes).Union();
        }

        static void Aplana(NG.Geometry g, NG.Dimension dim, List<NG.Geometry> partes)
        {
            if (g is NG.GeometryCollection)
            {
                for (int i = 0; i < g.NumGeometries; i++) Aplana(g.GetGeometryN(i), dim, partes);
            }
            else if (!g.IsEmpty && g.Dimension == dim) partes.Add(g);
        }

        public IGeometry Union(IGeometry other)
        {
            return De_Nts(Nts.Union(A_Nts(other)), GeometryType, SpatialReference);
        }

        public IGeometry Intersect(IGeometry other, esriGeometryDimension resultDimension)
        {
            NG.Dimension dim = resultDimension == esriGeometryDimension.esriGeometry2Dimension ? NG.Dimension.Surface :
                resultDimension == esriGeometryDimension.esriGeometry1Dimension ? NG.Dimension.Curve : NG.Dimension.Point;
            esriGeometryType tipo = dim == NG.Dimension.Surface ? esriGeometryType.esriGeometryPolygon :
                dim == NG.Dimension.Curve ? esriGeometryType.esriGeometryPolyline : esriGeometryType.esriGeometryPoint;
            return De_Nts(Partes(Nts.Intersection(A_Nts(other)), dim), tipo, SpatialReference);
        }

        public IGeometry Difference(IGeometry other)
        {
            return De_Nts(Nts.Difference(A_Nts(other)), GeometryType, SpatialReference);
        }

        public bool Contains(IGeometry other) { return Nts.Covers(A_Nts(other)); }
        public bool Disjoint(IGeometry other) { return Nts.Disjoint(A_Nts(other)); }
        public bool Equals(IGeometry other) { return Nts.EqualsTopologically(A_Nts(other)); }
    }

    public class PointClass : GeometriaNts, IPoint
    {
        public double X { get; set; } = double.NaN;
        public double Y { get; set; } = double.NaN;
        public void PutCoords(double x, double y) { X = x; Y = y; }
        public override bool IsEmpty { get { return double.IsNaN(X) || double.IsNaN(Y); } }
        public override esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryPoint; } }
        public override NG.Geometry Nts
        {
            get { return IsEmpty ? (NG.Geometry)Fab.CreatePoint() : Fab.CreatePoint(new NG.Coordinate(X, Y)); }
        }
    }

    public class EnvelopeClass : GeometriaNts, IEnvelope
    {
        public double XMin { get; set; } = double.NaN;
        public double YMin { get; set; } = double.NaN;
        public double XMax { get; set; } = double.NaN;
        public double YMax { get; set; } = double.NaN;

        /// <summary>Setting the width keeps XMin; setting the height keeps YMin.</summary>
        public double Width { get { return XMax - XMin; } set { XMax = XMin + value; } }
        public double Height { get { return YMax - YMin; } set { YMax = YMin + value; } }

        public void PutCoords(double xmin, double ymin, double xmax, double ymax)
        {
            XMin = Math.Min(xmin, xmax); XMax = Math.Max(xmin, xmax);
            YMin = Math.Min(ymin, ymax); YMax = Math.Max(ymin, ymax);
        }

        public void CenterAt(IPoint p)
        {
            double w = Width, h = Height;
            XMin = p.X - w / 2; XMax = XMin + w;
            YMin = p.Y - h / 2; YMax = YMin + h;
        }

        public void Union(IEnvelope other)
        {
            if (other.IsEmpty) return;
            if (IsEmpty) { PutCoords(other.XMin, other.YMin, other.XMax, other.YMax); return; }
            PutCoords(Math.Min(XMin, other.XMin), Math.Min(YMin, other.YMin), Math.Max(XMax, other.XMax), Math.Max(YMax, other.YMax));
        }

        public override bool IsEmpty { get { return double.IsNaN(XMin) || double.IsNaN(YMin); } }
        public override esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryEnvelope; } }
        public override NG.Geometry Nts
        {
            get { return IsEmpty ? (NG.Geometry)Fab.CreatePolygon() : Fab.ToGeometry(new NG.Envelope(XMin, XMax, YMin, YMax)); }
        }
    }

    /// <summary>Polylines and polygons: an NTS geometry, or the points added one by one.</summary>
    public abstract class MultiParte : GeometriaNts, IPointCollection
    {
        protected NG.Geometry geo;
        protected List<NG.Coordinate> ptos = null;

        protected MultiParte(NG.Geometry g) { geo = g; }

        protected abstract NG.Geometry Construye(NG.Coordinate[] c);

        public override NG.Geometry Nts
        {
            get { return ptos != null ? Construye(ptos.ToArray()) : geo; }
        }

        /// <summary>
        /// The before and after arguments are ignored in this stub, so the point always goes at the
        /// end, unlike ArcObjects, which inserts it at the given position. The coordinates of every
        /// existing part are also merged into one path or ring, while ArcObjects adds the point to
        /// the last part.
        /// </summary>
        public void AddPoint(IPoint p, object before = null, object after = null)
        {
            if (ptos == null) ptos = geo.IsEmpty ? new List<NG.Coordinate>() : geo.Coordinates.ToList();
            ptos.Add(new NG.Coordinate(p.X, p.Y));
        }
    }

    public class PolylineClass : MultiParte, IPolyline
    {
        public PolylineClass() : base(Fab.CreateMultiLineString()) { }
        internal PolylineClass(NG.Geometry g) : base(g) { }
        public override esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryPolyline; } }
        public double Length { get { return Nts.Length; } }
        protected override NG.Geometry Construye(NG.Coordinate[] c)
        {
            return c.Length < 2 ? (NG.Geometry)Fab.CreateMultiLineString() : Fab.CreateLineString(c);
        }
    }

    public class PolygonClass : MultiParte, IPolygon, IArea, ISegmentCollection
    {
        public PolygonClass() : base(Fab.CreateMultiPolygon()) { }
        internal PolygonClass(NG.Geometry g) : base(g) { }
        public override esriGeometryType GeometryType { get { return esriGeometryType.esriGeometryPolygon; } }
        public double Length { get { return Nts.Length; } }
        public double Area { get { return Nts.Area; } }

        public void SetRectangle(IEnvelope env)
        {
            ptos = null;
            geo = ((GeometriaNts)env).Nts;
        }

        protected override NG.Geometry Construye(NG.Coordinate[] c)
        {
            if (c.Length < 3) return Fab.CreateMultiPolygon();
            if (!c[0].Equals2D(c[c.Length - 1])) c = c.Concat(new[] { c[0] }).ToArray();
            return Fab.CreatePolygon(c);
        }
    }
}
