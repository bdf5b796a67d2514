/*
 * Groups parking-space options under one class: a public error-message string that starts empty, a
 * constructor that sets nothing, and a method taking a layer name as a string.
 */
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.ADF;
using ESRI.ArcGIS.Carto;
using SisNetBase;


namespace OliviaAddIn
{
  public class Parquimetros
  {
    //OPCIONES DE PLAZAS DE APARCAMIENTO
    #region Opciones de plazas de aparcamiento
    // Mensaje de error
    public string err_str = "";

    // Constructor
    public Parquimetros()
    {
    }

    public void genera_plazas_aparcar(string capa)
    {
    }
    #endregion
  }
}
