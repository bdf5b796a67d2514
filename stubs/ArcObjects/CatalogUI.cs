// Stand-in for the GIS host's catalog browse dialog (ESRI.ArcGIS.CatalogUI GxDialog and the
// ESRI.ArcGIS.Catalog objects and filters it uses): a small form with a path box, OK and Cancel.
// Paths name folders of shapefiles (see Geodatabase.cs).
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ESRI.ArcGIS.Catalog;

namespace ESRI.ArcGIS.Catalog
{
    public interface IGxObject
    {
        string FullName { get; }
    }

    public interface IEnumGxObject
    {
        IGxObject Next();
    }

    public interface IGxObjectFilter
    {
        bool CanChooseObject(IGxObject obj);
    }

    internal class GxObjectRuta : IGxObject
    {
        public GxObjectRuta(string ruta) { FullName = ruta; }
        public string FullName { get; private set; }
        internal string Ruta { get { return FullName.Replace('\\', '/').TrimEnd('/'); } }
    }

    internal class EnumGxObject : IEnumGxObject
    {
        readonly List<IGxObject> lista;
        int i = 0;
        public EnumGxObject(List<IGxObject> l) { lista = l; }
        public IGxObject Next() { return i < lista.Count ? lista[i++] : null; }
    }

    /// <summary>Accepts an existing folder ending in .gdb.</summary>
    public class GxFilterFileGeodatabasesClass : IGxObjectFilter
    {
        public bool CanChooseObject(IGxObject obj)
        {
            string r = ((GxObjectRuta)obj).Ruta;
            return r.EndsWith(".gdb", System.StringComparison.OrdinalIgnoreCase) && Directory.Exists(r);
        }
    }

    /// <summary>Accepts the path of an existing class: folder + class name (with or without .shp).</summary>
    public class GxFilterFeatureClassesClass : IGxObjectFilter
    {
        public bool CanChooseObject(IGxObject obj)
        {
            string r = ((GxObjectRuta)obj).Ruta;
            return File.Exists(r.EndsWith(".shp", System.StringComparison.OrdinalIgnoreCase) ? r : r + ".shp");
        }
    }
}

namespace ESRI.ArcGIS.CatalogUI
{
    public interface IGxDialog
    {
        string Title { get; set; }
        IGxObjectFilter ObjectFilter { get; set; }
        bool DoModalOpen(int parentWindow, out IEnumGxObject selection);
    }

    /// <summary>Browse dialog: the path box (txt_path) must name an object the filter accepts.</summary>
    public class GxDialogClass : IGxDialog
    {
        public string Title { get; set; } = "";
        public IGxObjectFilter ObjectFilter { get; set; }

        public bool DoModalOpen(int parentWindow, out IEnumGxObject selection)
        {
            selection = null;
            using (var form = new Form { Name = "GxDialog", Text = Title, Width = 460, Height = 130, StartPosition = FormStartPosition.CenterScreen })
            {
                var txt = new TextBox { Name = "txt_path", Left = 10, Top = 12, Width = 420 };
                var ok = new Button { Name = "btn_ok", Text = "Aceptar", Left = 270, Top = 45, DialogResult = DialogResult.OK };
                var cancel = new Button { Name = "btn_cancel", Text = "Cancelar", Left = 355, Top = 45, DialogResult = DialogResult.Cancel };
                form.Controls.AddRange(new Control[] { txt, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK || txt.Text.Trim() == "")
                    return false;
                var obj = new GxObjectRuta(txt.Text.Trim());
                if (ObjectFilter != null && !ObjectFilter.CanChooseObject(obj))
                    return false;
                selection = new EnumGxObject(new List<IGxObject> { obj });
                return true;
            }
        }
    }
}
