// Stand-in for the GIS host's API (ESRI.ArcGIS.Carto): maps, feature layers, unique value
// renderers, the page layout and its elements, as plain in-memory objects. Nothing is drawn:
// refreshes do nothing; the document's saved listing (ArcMapUI.cs) shows what they hold.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Carto
{
    public enum esriViewDrawPhase
    {
        esriViewGraphics = 8
    }

    public enum esriScaleTextStyleEnum { esriScaleTextAbsolute = 0 }

    public interface IMapDocument { }

    public interface ILayer
    {
        string Name { get; set; }
    }

    public interface IFeatureLayer : ILayer
    {
        IFeatureClass FeatureClass { get; set; }
    }

    public interface IFeatureRenderer { }

    public interface IGeoFeatureLayer : IFeatureLayer
    {
        IFeatureRenderer Renderer { get; set; }
    }

    public class FeatureLayerClass : IGeoFeatureLayer
    {
        public string Name { get; set; }
        public IFeatureClass FeatureClass { get; set; }
        public IFeatureRenderer Renderer { get; set; }
    }

    public interface IUniqueValueRenderer
    {
        int FieldCount { get; set; }
        string get_Field(int index);
        void set_Field(int index, string field);
        int ValueCount { get; }
        string get_Value(int index);
        void AddValue(string value, string heading, ISymbol symbol);
    }

    /// <summary>Keeps its fields and its values with their symbols, in the order added.</summary>
    public class UniqueValueRendererClass : IUniqueValueRenderer, IFeatureRenderer
    {
        private string[] campos = new string[0];
        private readonly List<KeyValuePair<string, ISymbol>> valores = new List<KeyValuePair<string, ISymbol>>();

        public int FieldCount
        {
            get { return campos.Length; }
            set { Array.Resize(ref campos, value); }
        }
        public string get_Field(int index) { return campos[index]; }
        public void set_Field(int index, string field) { campos[index] = field; }
        public int ValueCount { get { return valores.Count; } }
        public string get_Value(int index) { return valores[index].Key; }
        /// <summary>
        /// The heading is discarded here, while ArcObjects keeps it as the heading that groups the
        /// value in the legend.
        /// </summary>
        public void AddValue(string value, string heading, ISymbol symbol)
        {
            valores.Add(new KeyValuePair<string, ISymbol>(value, symbol));
        }
    }

    public interface IMap
    {
        string Name { get; }
        double MapScale { get; set; }
        void AddLayer(ILayer layer);
        void ClearLayers();
        int LayerCount { get; }
        ILayer get_Layer(int index);
    }

    public interface IMaps
    {
        int Count { get; }
        IMap this[int index] { get; }
    }

    /// <summary>
    /// A data frame. Its scale is the one set, or else the one that fits the extent of its
    /// layers in its frame on the page (page units are cm, map units metres).
    /// </summary>
    public class MapClass : IMap
    {
        private readonly List<ILayer> capas = new List<ILayer>();
        private double escala = 0;
        internal IEnvelope marco;

        public string Name { get; set; }
        public int LayerCount { get { return capas.Count; } }
        public ILayer get_Layer(int index) { return capas[index]; }
        public void AddLayer(ILayer layer) { capas.Add(layer); }
        public void ClearLayers() { capas.Clear(); escala = 0; }

        public double MapScale
        {
            // When no scale has been set, this stub fits the layers' combined extent into the
            // frame: it takes the larger of extent width over frame width in metres and extent
            // height over frame height in metres. For example, layers 5000 m by 2000 m in a 10 cm
            // by 8 cm frame give max(5000/0.1, 2000/0.08) = 50000. ArcObjects instead takes the
            // scale from the map's current visible extent.
            get
            {
                if (escala > 0 || marco == null) return escala;
                IEnvelope ext = new EnvelopeClass();
                foreach (IFeatureLayer capa in capas.OfType<IFeatureLayer>())
                    ext.Union(((IGeoDataset)capa.FeatureClass).Extent);
                if (ext.IsEmpty) return 0;
                return Math.Max(ext.Width / (marco.Width / 100), ext.Height / (marco.Height / 100));
            }
            set { escala = value; }
        }
    }

    internal class MapsClass : IMaps
    {
        private readonly List<IMap> mapas;
        public MapsClass(List<IMap> l) { mapas = l; }
        public int Count { get { return mapas.Count; } }
        public IMap this[int index] { get { return mapas[index]; } }
    }

    public interface IPage
    {
        short Orientation { get; set; }
        void PutCustomSize(double width, double height);
        void QuerySize(out double width, out double height);
    }

    public class PageClass : IPage
    {
        private double ancho = 21, alto = 29.7;
        public short Orientation { get; set; } = 1;
        public void PutCustomSize(double width, double height) { ancho = width; alto = height; }
        public void QuerySize(out double width, out double height) { width = ancho; height = alto; }
    }

    public interface IActiveView
    {
        void PartialRefresh(esriViewDrawPhase phase, object data, IEnvelope envelope);
        void Refresh();
        tagRECT ExportFrame { get; }
        void Output(int hDC, int dpi, ref tagRECT pixelBounds, IEnvelope visibleBounds, ITrackCancel trackCancel);
    }

    public interface IElement
    {
        IGeometry Geometry { get; set; }
    }

    public interface IEnumElement
    {
        IElement Next();
    }

    internal class EnumElement : IEnumElement
    {
        private readonly List<IElement> lista;
        private int i = 0;
        public EnumElement(List<IElement> l) { lista = l; }
        public IElement Next() { return i < lista.Count ? lista[i++] : null; }
    }

    public interface IFrameElement { }

    public interface IGraphicsContainer
    {
        void AddElement(IElement element, int zorder);
        IFrameElement FindFrame(object frameObject);
        void SendToBack(IEnumElement elements);
    }

    public interface IGraphicsContainerSelect
    {
        void SelectElement(IElement element);
        void UnselectElement(IElement element);
        void UnselectAllElements();
        IEnumElement SelectedElements { get; }
    }

    public interface IPageLayout
    {
        IPage Page { get; }
    }

    /// <summary>The layout: a page and its elements, the last added on top.</summary>
    public class PageLayoutClass : IPageLayout, IGraphicsContainer, IGraphicsContainerSelect, IActiveView
    {
        internal readonly List<IElement> elementos = new List<IElement>();
        private readonly List<IElement> selec = new List<IElement>();

        public IPage Page { get; } = new PageClass();

        public void AddElement(IElement element, int zorder) { elementos.Add(element); }

        public IFrameElement FindFrame(object frameObject)
        {
            return elementos.OfType<MapFrameClass>().FirstOrDefault(m => m.Map == frameObject);
        }

        public void SendToBack(IEnumElement elements)
        {
            IElement e;
            var atras = new List<IElement>();
            while ((e = elements.Next()) != null) atras.Add(e);
            elementos.RemoveAll(atras.Contains);
            elementos.InsertRange(0, atras);
        }

        public void SelectElement(IElement element) { if (!selec.Contains(element)) selec.Add(element); }
        public void UnselectElement(IElement element) { selec.Remove(element); }
        public void UnselectAllElements() { selec.Clear(); }
        public IEnumElement SelectedElements { get { return new EnumElement(selec.ToList()); } }

        public void PartialRefresh(esriViewDrawPhase phase, object data, IEnvelope envelope) { }
        public void Refresh() { }

        /// <summary>The page in pixels at 96 dpi.</summary>
        public tagRECT ExportFrame
        {
            get
            {
                double w, h;
                Page.QuerySize(out w, out h);
                return new tagRECT { right = (int)(w / 2.54 * 96), bottom = (int)(h / 2.54 * 96) };
            }
        }

        public void Output(int hDC, int dpi, ref tagRECT pixelBounds, IEnvelope visibleBounds, ITrackCancel trackCancel) { }
    }

    public interface IBackground { }
    public interface IBorder { }

    public interface IFrameProperties
    {
        IBackground Background { get; set; }
        IBorder Border { get; set; }
    }

    public interface ITextElement
    {
        ITextSymbol Symbol { get; set; }
        string Text { get; set; }
    }

    public interface IPictureElement
    {
        void ImportPictureFromFile(string path);
        double PictureAspectRatio { get; }
        bool MaintainAspectRatio { get; set; }
    }

    public interface ILineElement
    {
        ILineSymbol Symbol { get; set; }
    }

    public interface IMapSurround
    {
        string Name { get; set; }
        void Refresh();
    }

    public interface IScaleText2 : IMapSurround
    {
        esriScaleTextStyleEnum Style { get; set; }
        INumberFormat NumberFormat { get; set; }
        string Separator { get; set; }
        ITextSymbol Symbol { get; set; }
    }

    public interface IMapSurroundFrame
    {
        IMapSurround MapSurround { get; }
    }

    public interface IMapFrame
    {
        IMapSurroundFrame CreateSurroundFrame(UID clsid, IMapSurround optionalStyle);
    }

    /// <summary>Common part of the layout elements: a geometry and a line for the saved listing.</summary>
    public abstract class ElementoPagina : IElement
    {
        public IGeometry Geometry { get; set; }
        internal abstract string Describe();

        internal static string Env(IGeometry g)
        {
            if (g == null || g.IsEmpty) return "[]";
            IEnvelope e = g.Envelope;
            return string.Format(CultureInfo.InvariantCulture, "[{0:0.###} {1:0.###} {2:0.###} {3:0.###}]", e.XMin, e.YMin, e.XMax, e.YMax);
        }
    }

    public class ParagraphTextElementClass : ElementoPagina, ITextElement, IFrameProperties
    {
        public ITextSymbol Symbol { get; set; }
        public string Text { get; set; }
        public IBackground Background { get; set; }
        public IBorder Border { get; set; }

        internal override string Describe()
        {
            string fuente = Symbol != null && Symbol.Font != null ? " (" + Symbol.Font.Name + " " + Symbol.Font.Size + ")" : "";
            return "Texto \"" + (Text ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"" + fuente + " " + Env(Geometry);
        }
    }

    /// <summary>A picture element of one image format; reads the image only for its size and
    /// refuses a file of another format.</summary>
    public abstract class ElementoImagen : ElementoPagina, IPictureElement
    {
        private readonly ImageFormat formato;
        private string path;
        public double PictureAspectRatio { get; private set; }
        public bool MaintainAspectRatio { get; set; }

        protected ElementoImagen(ImageFormat formato) { this.formato = formato; }

        public void ImportPictureFromFile(string path)
        {
            using (Image img = Image.FromFile(path))
            {
                if (!img.RawFormat.Equals(formato))
                    throw new ArgumentException("El elemento de imagen " + formato + " no importa " + path);
                PictureAspectRatio = (double)img.Width / img.Height;
            }
            this.path = path;
        }

        internal override string Describe() { return "Imagen \"" + path + "\" " + Env(Geometry); }
    }

    public class JpgPictureElement : ElementoImagen { public JpgPictureElement() : base(ImageFormat.Jpeg) { } }
    public class PngPictureElement : ElementoImagen { public PngPictureElement() : base(ImageFormat.Png) { } }
    public class BmpPictureElement : ElementoImagen { public BmpPictureElement() : base(ImageFormat.Bmp) { } }
    public class TifPictureElement : ElementoImagen { public TifPictureElement() : base(ImageFormat.Tiff) { } }

    public class LineElementClass : ElementoPagina, ILineElement
    {
        public ILineSymbol Symbol { get; set; }
        internal override string Describe() { return "Linea " + Env(Geometry); }
    }

    /// <summary>The frame of a data frame (map) on the page; its geometry sizes the map's scale.</summary>
    public class MapFrameClass : ElementoPagina, IMapFrame, IFrameElement
    {
        public IMap Map { get; set; }

        public MapFrameClass(MapClass mapa, IEnvelope env)
        {
            Map = mapa;
            Geometry = env;
            mapa.marco = env;
        }

        /// <summary>Only the scale text surround ("esriCarto.ScaleText") is made.</summary>
        public IMapSurroundFrame CreateSurroundFrame(UID clsid, IMapSurround optionalStyle)
        {
            if ((string)clsid.Value != "esriCarto.ScaleText")
                throw new NotSupportedException("Elemento de mapa no disponible: " + clsid.Value);
            return new MapSurroundFrameClass { MapSurround = optionalStyle ?? new ScaleTextClass { mapa = Map } };
        }

        internal override string Describe() { return "Marco \"" + Map.Name + "\" " + Env(Geometry); }
    }

    public class MapSurroundFrameClass : ElementoPagina, IMapSurroundFrame, IFrameElement
    {
        public IMapSurround MapSurround { get; set; }

        internal override string Describe()
        {
            var esc = MapSurround as ScaleTextClass;
            return esc != null ? "Escala \"" + esc.Texto() + "\" " + Env(Geometry) : "Elemento de mapa " + Env(Geometry);
        }
    }

    /// <summary>Scale text: "1", the separator and the map's scale in the number format.</summary>
    public class ScaleTextClass : IScaleText2
    {
        internal IMap mapa;
        public string Name { get; set; }
        public esriScaleTextStyleEnum Style { get; set; }
        public INumberFormat NumberFormat { get; set; }
        public string Separator { get; set; } = ":";
        public ITextSymbol Symbol { get; set; } = new TextSymbolClass();
        public void Refresh() { }

        /// <summary>
        /// Style and RoundingValue are not read here, and the scale is always rounded to a whole
        /// number, so 24999.6 gives "1:25000". With UseSeparator set, the number uses the current
        /// culture's group separator. ArcObjects formats the number through the full number format
        /// instead.
        /// </summary>
        internal string Texto()
        {
            var fmt = NumberFormat as INumericFormat;
            double esc = Math.Round(mapa.MapScale);
            return "1" + Separator + esc.ToString(fmt != null && fmt.UseSeparator ? "#,0" : "0");
        }
    }
}
