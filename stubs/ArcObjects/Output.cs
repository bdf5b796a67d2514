// Stand-in for the GIS host's API (ESRI.ArcGIS.Output): export to PDF. No job reaches it; it
// does nothing.
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Output
{
    public interface IExport
    {
        string ExportFileName { get; set; }
        double Resolution { get; set; }
        IEnvelope PixelBounds { get; set; }
        int StartExporting();
        void FinishExporting();
        void Cleanup();
    }

    public class ExportPDFClass : IExport
    {
        public string ExportFileName { get; set; }
        public double Resolution { get; set; }
        public IEnvelope PixelBounds { get; set; }
        public int StartExporting() { return 0; }
        public void FinishExporting() { }
        public void Cleanup() { }
    }
}
