// Stand-in for the GIS host's API (ESRI.ArcGIS.Catalog map documents): a layout template file
// read into a page layout. The template is a text file, one data frame a line:
// "marco;<map name>;<xmin>;<ymin>;<xmax>;<ymax>" in page units (cm); '#' starts a comment.
using System.Globalization;
using System.IO;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Catalog
{
    public interface IGxFile
    {
        string Path { get; set; }
    }

    public interface IGxMapPageLayout
    {
        IPageLayout PageLayout { get; }
    }

    public class GxMapClass : IGxFile, IGxMapPageLayout
    {
        public string Path { get; set; }

        /// <summary>A new page layout with the template's data frames, each with an empty map.</summary>
        public IPageLayout PageLayout
        {
            get
            {
                var pl = new PageLayoutClass();
                foreach (string linea in File.ReadAllLines(Path))
                {
                    string[] c = linea.Split(';');
                    if (c.Length < 6 || c[0].Trim() != "marco") continue;
                    IEnvelope env = new EnvelopeClass();
                    env.PutCoords(Num(c[2]), Num(c[3]), Num(c[4]), Num(c[5]));
                    pl.AddElement(new MapFrameClass(new MapClass { Name = c[1].Trim() }, env), 0);
                }
                return pl;
            }
        }

        private static double Num(string s) { return double.Parse(s.Trim(), CultureInfo.InvariantCulture); }
    }
}
