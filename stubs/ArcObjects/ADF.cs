// Stand-in for the GIS host's API (ESRI.ArcGIS.ADF and its COM support): fonts for symbols.
using System.Drawing;
using stdole;

namespace ESRI.ArcGIS.ADF.COMSupport
{
    public static class OLE
    {
        /// <summary>Wraps a .NET font as the OLE font that symbols take.</summary>
        public static object GetIFontDispFromFont(Font font)
        {
            return new FuenteOle(font.Name, (decimal)font.SizeInPoints);
        }

        private class FuenteOle : IFontDisp
        {
            public FuenteOle(string nombre, decimal tam) { Name = nombre; Size = tam; }
            public string Name { get; private set; }
            public decimal Size { get; private set; }
        }
    }
}
