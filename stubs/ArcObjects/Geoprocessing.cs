// Stand-in for the GIS host's API (ESRI.ArcGIS.Geoprocessing): the geoprocessor. No job reaches
// it; it runs nothing and has no messages.
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Geoprocessing
{
    public interface IGeoProcessorResult { }

    public interface IGeoProcessor2
    {
        void AddToolbox(string toolbox);
        IGeoProcessorResult Execute(string name, IVariantArray parameters, ITrackCancel trackCancel);
        string GetMessages(ref object severity);
    }

    public class GeoProcessorClass : IGeoProcessor2
    {
        public void AddToolbox(string toolbox) { }
        public IGeoProcessorResult Execute(string name, IVariantArray parameters, ITrackCancel trackCancel) { return null; }
        public string GetMessages(ref object severity) { return ""; }
    }
}
