using System;
using System.Collections.Generic;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace OliviaAddIn
{
    public partial class DatosGDB
    {
        /// <summary>
        /// Adds the class as a layer to the main map (modo 2) or to the location map (modo 3) and
        /// colours it with one symbol per distinct SECTOR value. Returns the renderer, or null with
        /// err_st.
        /// </summary>
        public IUniqueValueRenderer pinta_sectores(string path_gdb, string clase, int modo)
        {
            try
            {
                IMap mapa = (modo == 2) ? dame_mapa(OliviaGlob.df_princip, null) : dame_mapa(OliviaGlob.df_secund, OliviaGlob.df_secund1);
                if (mapa == null)
                {
                    err_st = "No se encuentra el marco de datos en la plantilla";
                    return null;
                }
                IFeatureClass fc = FunGDB.abre_ftclass(path_gdb, clase);
                int ind = fc.FindField("SECTOR");
                if (ind < 0)
                {
                    err_st = "No existe la columna SECTOR en la capa " + clase;
                    return null;
                }

                //valores distintos de sector
                List<string> valores = new List<string>();
                IFeatureCursor cursor = fc.Search(null, false);
                IFeature f;
                while ((f = cursor.NextFeature()) != null)
                {
                    string val = Convert.ToString(f.get_Value(ind));
                    if (!valores.Contains(val))
                        valores.Add(val);
                }
                FunGDB.libera(cursor);

                IUniqueValueRenderer render = new UniqueValueRendererClass();
                render.FieldCount = 1;
                render.set_Field(0, "SECTOR");
                for (int i = 0; i < valores.Count; i++)
                    render.AddValue(valores[i], "SECTOR", dame_simbolo(fc.ShapeType, i, valores.Count));

                IGeoFeatureLayer capa = new FeatureLayerClass();
                capa.FeatureClass = fc;
                capa.Name = clase;
                capa.Renderer = (IFeatureRenderer)render;
                mapa.AddLayer(capa);
                ArcMap.Document.UpdateContents();
                return render;
            }
            catch (Exception e)
            {
                err_st = "Error al pintar los sectores de " + clase + ". " + e.Message;
                return null;
            }
        }

        /// <summary>
        /// Adds the control points of a route (path of their class) to the main map.
        /// </summary>
        public void ptos_control(string path)
        {
            try
            {
                IMap mapa = dame_mapa(OliviaGlob.df_princip, null);
                IFeatureLayer capa = new FeatureLayerClass();
                capa.FeatureClass = FunGDB.abre_ftclass(path);
                capa.Name = ((IDataset)capa.FeatureClass).Name;
                mapa.AddLayer(capa);
                ArcMap.Document.UpdateContents();
            }
            catch (Exception e)
            {
                err_st = "Error al añadir los puntos de control " + path + ". " + e.Message;
            }
        }

        /// <summary>
        /// Map of the document with either name, or null.
        /// </summary>
        private IMap dame_mapa(string nombre, string nombre1)
        {
            IMaps mapas = ArcMap.Document.Maps;
            for (int i = 0; i < mapas.Count; i++)
            {
                if (mapas[i].Name == nombre || (nombre1 != null && mapas[i].Name == nombre1))
                    return mapas[i];
            }
            return null;
        }

        /// <summary>
        /// Symbol of colour i of n (hues spread round the wheel): marker for points, line otherwise.
        /// </summary>
        private ISymbol dame_simbolo(esriGeometryType tipo, int i, int n)
        {
            System.Drawing.Color c = hsv_a_rgb(360.0 * i / Math.Max(n, 1));
            IRgbColor color = new RgbColorClass();
            color.Red = c.R;
            color.Green = c.G;
            color.Blue = c.B;
            if (tipo == esriGeometryType.esriGeometryPoint)
            {
                ISimpleMarkerSymbol simb_pto = new SimpleMarkerSymbolClass();
                simb_pto.Color = color;
                return simb_pto;
            }
            ISimpleLineSymbol simb = new SimpleLineSymbolClass();
            simb.Color = color;
            simb.Width = 2;
            return simb;
        }

        private static System.Drawing.Color hsv_a_rgb(double h)
        {
            int s = (int)(h / 60) % 6;
            int f = (int)(255 * (h / 60 - Math.Floor(h / 60)));
            switch (s)
            {
                case 0: return System.Drawing.Color.FromArgb(255, f, 0);
                case 1: return System.Drawing.Color.FromArgb(255 - f, 255, 0);
                case 2: return System.Drawing.Color.FromArgb(0, 255, f);
                case 3: return System.Drawing.Color.FromArgb(0, 255 - f, 255);
                case 4: return System.Drawing.Color.FromArgb(f, 0, 255);
                default: return System.Drawing.Color.FromArgb(255, 0, 255 - f);
            }
        }
    }
}
