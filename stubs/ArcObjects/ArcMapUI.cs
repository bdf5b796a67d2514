// Stand-in for the GIS host's API (ESRI.ArcGIS.Framework and ESRI.ArcGIS.ArcMapUI): the
// application and its map document, plain in-memory objects. The document is in layout view.
// Saving writes a readable text listing of the maps, layers and layout elements.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Framework
{
    public interface IDocument { }
    public interface ICommandItem { }
    public interface IDockableWindowManager { }

    public interface IApplication
    {
        IDocument Document { get; }
        ICommandItem CurrentTool { get; set; }
        void SaveAsDocument(string saveAsPath, bool saveAsCopy);
    }

    public interface IDocumentInfo2
    {
        string Author { get; set; }
        string Comments { get; set; }
        string Subject { get; set; }
        bool RelativePaths { get; set; }
        string DocumentTitle { get; set; }
    }
}

namespace ESRI.ArcGIS.ArcMapUI
{
    using ESRI.ArcGIS.Framework;

    public interface IMxApplication { }
    public interface IDocumentEvents_Event { }

    public interface IMxDocument
    {
        IMaps Maps { get; }
        IMap FocusMap { get; }
        IPageLayout PageLayout { get; set; }
        IActiveView ActiveView { get; }
        void UpdateContents();
    }

    /// <summary>The host application with its open document.</summary>
    public class MxApplicationClass : IApplication, IMxApplication, IDockableWindowManager
    {
        public IDocument Document { get; private set; } = new MxDocumentClass();
        public ICommandItem CurrentTool { get; set; }

        /// <summary>
        /// This stub writes a plain text listing of the maps, layers and layout elements, whereas
        /// ArcMap saves a binary map document.
        /// </summary>
        public void SaveAsDocument(string saveAsPath, bool saveAsCopy)
        {
            File.WriteAllText(saveAsPath, ((MxDocumentClass)Document).Listado(saveAsPath));
        }
    }

    /// <summary>
    /// A map document: its maps are those of the data frames in its page layout, the first one
    /// being the focus map. A new document has one data frame, "Capas", filling an A4 page.
    /// </summary>
    public class MxDocumentClass : IMxDocument, IDocument, IMapDocument, IDocumentInfo2, IDocumentEvents_Event
    {
        private IPageLayout layout;

        public MxDocumentClass()
        {
            var pl = new PageLayoutClass();
            IEnvelope env = new EnvelopeClass();
            env.PutCoords(1, 1, 20, 28.7);
            pl.AddElement(new MapFrameClass(new MapClass { Name = "Capas" }, env), 0);
            layout = pl;
        }

        public string Author { get; set; }
        public string Comments { get; set; } = "";
        public string Subject { get; set; }
        public bool RelativePaths { get; set; }
        public string DocumentTitle { get; set; }

        public IPageLayout PageLayout { get { return layout; } set { layout = value; } }
        public IActiveView ActiveView { get { return (IActiveView)layout; } }

        public IMaps Maps
        {
            get { return new MapsClass(((PageLayoutClass)layout).elementos.OfType<MapFrameClass>().Select(m => m.Map).ToList()); }
        }

        public IMap FocusMap { get { return Maps.Count > 0 ? Maps[0] : null; } }
        /// <summary>
        /// Does nothing in this stub, whereas ArcMap refreshes the table of contents.
        /// </summary>
        public void UpdateContents() { }

        /// <summary>Text of the saved document.</summary>
        internal string Listado(string path)
        {
            var sb = new StringBuilder();
            double w, h;
            layout.Page.QuerySize(out w, out h);
            sb.AppendLine("Documento: " + path);
            sb.AppendLine("Titulo: " + DocumentTitle);
            sb.AppendLine("Autor: " + Author);
            sb.AppendLine("Asunto: " + Subject);
            sb.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Pagina: {0} x {1}, orientacion {2}", w, h, layout.Page.Orientation));
            IMaps mapas = Maps;
            for (int i = 0; i < mapas.Count; i++)
            {
                IMap m = mapas[i];
                sb.AppendLine("Mapa: " + m.Name + " (escala 1:" + Math.Round(m.MapScale) + ")");
                for (int j = 0; j < m.LayerCount; j++)
                    sb.AppendLine("  Capa: " + m.get_Layer(j).Name + Renderer(m.get_Layer(j) as IGeoFeatureLayer));
            }
            foreach (ElementoPagina e in ((PageLayoutClass)layout).elementos)
                sb.AppendLine("Elemento: " + e.Describe());
            return sb.ToString();
        }

        private static string Renderer(IGeoFeatureLayer capa)
        {
            var r = capa == null ? null : capa.Renderer as IUniqueValueRenderer;
            if (r == null) return "";
            var vals = new List<string>();
            for (int i = 0; i < r.ValueCount; i++) vals.Add(r.get_Value(i));
            return "; valores unicos de " + r.get_Field(0) + ": " + string.Join(", ", vals);
        }
    }
}
