// Stand-in for the GIS host's workspace factories (ESRI.ArcGIS.DataSourcesGDB and
// ESRI.ArcGIS.DataSourcesFile): both open a folder of shapefiles as a workspace (see Geodatabase.cs).
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS.DataSourcesGDB
{
    public class FileGDBWorkspaceFactoryClass : IWorkspaceFactory
    {
        public IWorkspace OpenFromFile(string fileName, int hWnd) { return new GdbWorkspace(fileName); }
    }
}

namespace ESRI.ArcGIS.DataSourcesFile
{
    public class ShapefileWorkspaceFactoryClass : IWorkspaceFactory
    {
        public IWorkspace OpenFromFile(string fileName, int hWnd) { return new GdbWorkspace(fileName); }
    }
}
