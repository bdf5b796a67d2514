/*
 * Tests the export of cleaning and collection data to data files, and the layer and polygon
 * pickers. The constructor builds a work GDB and a network GDB as folders of shapefiles in a temp
 * folder for each instance. It then points the static paths, layer names and field names at them,
 * and rebuilds the filters and name tables from those names. Each test exports through
 * DatosGDBLimp or DatosGDBReco, then counts rows in the written PathData or reads values from
 * PathNW through FunGDB. The coordinates are small, so it can be worked out by hand which features
 * fall inside each zone or envelope. The picker tests answer their dialogs through Elige.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using NetTopologySuite.Features;
using NetTopologySuite.IO.Esri;
using Xunit;
using NG = NetTopologySuite.Geometries;

namespace OliviaAddIn.Tests
{
    /// <summary>
    /// Export of cleaning and collection data from a small work GDB and network GDB written in a
    /// temporary folder.
    /// </summary>
    public class DataTests : IDisposable
    {
        /// <summary>
        /// One shared factory builds every geometry in these tests.
        /// </summary>
        static readonly NG.GeometryFactory fab = new NG.GeometryFactory();
        readonly string dir = Path.Combine(Path.GetTempPath(), "datatests_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Builds a straight two-point line from (x1,y1) to (x2,y2).
        /// </summary>
        static NG.Geometry L(double x1, double y1, double x2, double y2)
        {
            return fab.CreateLineString(new[] { new NG.Coordinate(x1, y1), new NG.Coordinate(x2, y2) });
        }

        static NG.Geometry P(double x, double y) { return fab.CreatePoint(new NG.Coordinate(x, y)); }

        /// <summary>
        /// The NetTopologySuite Envelope constructor takes (x1, x2, y1, y2), so the arguments are
        /// reordered here; A(0,10,10,20) is the rectangle x 0..10, y 10..20.
        /// </summary>
        static NG.Geometry A(double x1, double y1, double x2, double y2)
        {
            return fab.ToGeometry(new NG.Envelope(x1, x2, y1, y2));
        }

        /// <summary>Polygon of a rectangle, as the zone pickers hand it over.</summary>
        static IGeometry Rect(double x1, double y1, double x2, double y2)
        {
            // PutCoords takes the corners as xmin, ymin, xmax, ymax.
            IEnvelope env = new EnvelopeClass();
            env.PutCoords(x1, y1, x2, y2);
            PolygonClass pol = new PolygonClass();
            pol.SetRectangle(env);
            return pol;
        }

        /// <summary>Writes a shapefile: one geometry and one row of values per feature.</summary>
        static void Shp(string path, string campos, NG.Geometry[] geoms, params object[][] filas)
        {
            // Field names are separated by commas; each row must give one value per field, in
            // field order, and there must be at least one row per geometry or filas[i] throws.
            string[] nombres = campos.Split(',');
            var feats = new List<IFeature>();
            for (int i = 0; i < geoms.Length; i++)
            {
                var at = new AttributesTable();
                for (int j = 0; j < nombres.Length; j++) at.Add(nombres[j], filas[i][j]);
                feats.Add(new Feature(geoms[i], at));
            }
            // The folders that stand for GDBs may not exist yet.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            Shapefile.WriteAllFeatures(feats, path);
            // Every layer gets a .prj holding "25830"; the cleaning export test expects coorsys to
            // become 25830, so the export takes the code from this file.
            File.WriteAllText(Path.ChangeExtension(path, ".prj"), "25830");
        }

        public DataTests()
        {
            string nw = Path.Combine(dir, "Red.gdb"), gen = Path.Combine(dir, "Trabajo.gdb");
            // Four street axes: e1 at y=0, e2 at y=10, e3 at y=30, and e4 far off at (200,200).
            Shp(Path.Combine(nw, "ejes.shp"), "NOMBRE",
                new[] { L(0, 0, 10, 0), L(0, 10, 10, 10), L(0, 30, 10, 30), L(200, 200, 210, 200) },
                new object[] { "e1" }, new object[] { "e2" }, new object[] { "e3" }, new object[] { "e4" });
            // Five cleaning lines. Rows 0, 3 and 4 are mechanised kerbs (Bordillo, S), row 1 is a
            // kerb that is not mechanised, and row 2 is a pavement. Row 3 lies far off at (50,50).
            Shp(Path.Combine(gen, "limpieza.shp"), "ENTIDAD,MECANIZ,SECTOR,SECUENCIA",
                new[] { L(1, 1, 4, 3), L(1, 5, 4, 5), L(1, 8, 4, 8), L(50, 50, 54, 50), L(8, 2, 14, 6) },
                new object[] { "Bordillo", "S", 0, 0 }, new object[] { "Bordillo", "N", 0, 0 },
                new object[] { "Acera", "S", 0, 0 }, new object[] { "Bordillo", "S", 0, 0 },
                new object[] { "Bordillo", "S", 0, 0 });
            // Six containers, with IDs 1 to 6. Only container 5, at (80,80), lies outside the
            // 0..20 test zones.
            Shp(Path.Combine(gen, "contenedores.shp"), "ID,FRACCION,TIPO_CARGA,CARGA,SECTOR,SECUENCIA",
                new[] { P(2, 2), P(3, 3), P(4, 4), P(5, 5), P(80, 80), P(6, 6) },
                new object[] { 1, "Resto", "Trasera", 0.0, 0, 0 }, new object[] { 2, "Resto", "Lateral", 0.0, 0, 0 },
                new object[] { 3, "Organica", "Trasera", 0.0, 0, 0 }, new object[] { 4, "Resto", "Trasera", 0.0, 0, 0 },
                new object[] { 5, "Resto", "Trasera", 0.0, 0, 0 }, new object[] { 6, "Poda", "Trasera", 0.0, 0, 0 });
            // A previous sectorisation of two of the cleaning lines.
            Shp(Path.Combine(dir, "Res.gdb", "Resultados", "Barrido_Sectores.shp"), "SECTOR,SECUENCIA",
                new[] { L(1, 1, 4, 3), L(8, 2, 14, 6) }, new object[] { 2, 7 }, new object[] { 3, 1 });
            // Zone polygons: two named Sur, giving 200 square units together, and one with a quote
            // in its name.
            Shp(Path.Combine(gen, "zonas.shp"), "NOMBRE",
                new[] { A(0, 10, 10, 20), A(0, 0, 10, 10), A(20, 0, 30, 10), A(50, 0, 60, 5) },
                new object[] { "Norte" }, new object[] { "Sur" }, new object[] { "Sur" }, new object[] { "O'Donnell" });
            // Two facilities: Base at (7,8) and Planta at (1,2).
            Shp(Path.Combine(gen, "instalaciones.shp"), "NOMBRE", new[] { P(7, 8), P(1, 2) },
                new object[] { "Base" }, new object[] { "Planta" });
            // The Datos folder receives the exported data and network files.
            Directory.CreateDirectory(Path.Combine(dir, "Datos"));

            OliviaGlob.Paths.PathGdbNw = nw;
            OliviaGlob.Paths.PathGdbGen = gen;
            OliviaGlob.Paths.DirData = Path.Combine(dir, "Datos") + Path.DirectorySeparatorChar;
            // Clearing the previous output paths means a later check cannot pass on files written
            // by another test.
            OliviaGlob.Paths.PathData = OliviaGlob.Paths.PathNW = null;
            OliviaGlob.Capas.ftclass_ejes = "ejes";
            // coorsys starts at 0, so the cleaning test can see the export set it from the .prj.
            OliviaGlob.coorsys = 0;
            LimpiezaDef.Capas.ftclass_limp_mec = "limpieza";
            LimpiezaDef.Capas.ftclass_cont = "contenedores";
            LimpiezaDef.Capas.ftclass_mobi = "mobiliario";
            LimpiezaDef.Campos.consulta_entidad = "ENTIDAD";
            LimpiezaDef.Campos.consulta_mecan = "MECANIZ";
            LimpiezaDef.Atributos.atr_bord = "Bordillo";
            LimpiezaDef.Atributos.atr_acera = "Acera";
            // The filters and the GDB name tables depend on the layer and field names set above,
            // so these calls must come after them.
            OliviaGlob.forma_filtros_limp();
            LimpiezaDef.rellena_tto_gdb();
            LimpiezaDef.rellena_amb_gdb();
            LimpiezaDef.rellena_preftto_gdb();
            // Collection exports find their ID, fraction and loading-type columns through these
            // names.
            RecogidaDef.campos_def.cons_id = "ID";
            RecogidaDef.campos_def.cons_fracc = "FRACCION";
            RecogidaDef.campos_def.cons_nomrec = "TIPO_CARGA";
        }

        public void Dispose()
        {
            // Failures to delete are ignored, so a file still in use does not turn a passing test
            // into an error.
            try { Directory.Delete(dir, true); } catch (Exception) { }
        }

        /// <summary>
        /// A mechanised street sweep on mechanised free kerbs alone. With a zone, the zone text
        /// "Centro" shows up as "_ZCentro" in the export name.
        /// </summary>
        static Limpieza Bordillo_mec(IGeometry zona)
        {
            Limpieza limp = new Limpieza();
            limp.tipo_tto = (int)LimpiezaDef.TiposTto.TtoBarrMecCalz;
            limp.amb_tra_sel[(int)LimpiezaDef.AmbitsTra.AmbBordLibreMec] = true;
            limp.geom_zonas = zona;
            limp.text_zon = zona == null ? "" : "Centro";
            return limp;
        }

        /// <summary>
        /// Sets gdb_limp and the general gdb to the same new instance, so code that reaches either
        /// one sees the same object.
        /// </summary>
        static DatosGDBLimp Gdb_limp()
        {
            OliviaGlob.gdb_limp = new DatosGDBLimp();
            OliviaGlob.gdb = OliviaGlob.gdb_limp;
            return OliviaGlob.gdb_limp;
        }

        /// <summary>
        /// Counts the rows of the last exported data file that match the query; an empty query
        /// counts them all.
        /// </summary>
        static int Filas(string consulta) { return FunGDB.cuenta_filas_ftclass(OliviaGlob.Paths.PathData, consulta); }

        [Fact]
        public void Limpieza_exporta_ambitos_del_poligono_y_red_de_su_envolvente()
        {
            DatosGDBLimp gdb = Gdb_limp();
            Limpieza limp = Bordillo_mec(Rect(0, 0, 20, 20));
            // The facility at (5,12) lies outside the data and pulls the network envelope up to
            // y=12.
            limp.coords_instala[0] = 5;
            limp.coords_instala[1] = 12;

            // The second argument false makes this a plain export rather than a planning one.
            Assert.True(gdb.exporta(limp, false), gdb.err_st);

            // Mechanised kerbs touching the zone: the lines at (1,1) and (8,2), not the one at (50,50).
            string nombre = Path.GetFileName(OliviaGlob.Paths.PathData);
            Assert.StartsWith(OliviaGlob.Paths.DirData + "Amb_T03_A01_ZCentro_", OliviaGlob.Paths.PathData);
            Assert.Equal(2, Filas(""));
            Assert.Equal(0, Filas("ENTIDAD <> 'Bordillo' OR MECANIZ <> 'S'"));
            Assert.Equal(25830, OliviaGlob.coorsys);
            // Network inside the data envelope (1,1)-(14,6) grown to the facility (5,12): e2 only.
            Assert.StartsWith(OliviaGlob.Paths.DirData + "Nw_", OliviaGlob.Paths.PathNW);
            Assert.Equal(new[] { "e2" }, FunGDB.dame_valores_consulta(OliviaGlob.Paths.PathNW, "NOMBRE", "", out int error));

            string tto, ambitos;
            // decode_gdb reads the file name back: T03 and A01 map to treatment 3 and ambit 1 of
            // the name tables, with spaces turned into underscores and the zone suffix added.
            gdb.decode_gdb(nombre, out tto, out ambitos);
            Assert.Equal(LimpiezaDef.tto_gdb[3].Replace(" ", "_"), tto);
            Assert.Equal((LimpiezaDef.preftto_gdb[3] + "_" + LimpiezaDef.ambs_gdb[1]).Replace(" ", "_") + "_ZCentro", ambitos);
        }

        [Fact]
        public void Limpieza_exporta_rechaza_lo_que_no_puede_exportar()
        {
            DatosGDBLimp gdb = Gdb_limp();

            Limpieza limp = Bordillo_mec(Rect(0, 0, 20, 20));
            // With no ambit selected, building the query fails.
            limp.amb_tra_sel = new bool[15];
            Assert.False(gdb.exporta(limp, false));
            Assert.Equal("Error al configurar consulta", gdb.err_st);

            limp = Bordillo_mec(null);
            limp.amb_tra_sel = new bool[15];
            // Street axes with no zone are refused.
            limp.amb_tra_sel[(int)LimpiezaDef.AmbitsTra.AmbEjeCalle] = true;
            Assert.False(gdb.exporta(limp, false));
            Assert.StartsWith("Al emplear ejes de calle", gdb.err_st);

            // Zone and restriction that leave nothing.
            limp = Bordillo_mec(Rect(0, 0, 20, 20));
            // A restriction that covers the whole zone leaves an empty geometry.
            limp.geom_rest_acces = Rect(-1, -1, 30, 30);
            Assert.False(gdb.exporta(limp, false));
            Assert.StartsWith("Error, la geometría resultado", gdb.err_st);

            // A zone with no matching ambit.
            limp = Bordillo_mec(Rect(100, 100, 120, 120));
            Assert.False(gdb.exporta(limp, false));
            Assert.StartsWith("No existen ámbitos que cumplan las condiciones geométricas", gdb.err_st);

            // No zone: the ambits inside the restriction go, and the facility can't be in it.
            limp = Bordillo_mec(null);
            limp.geom_rest_acces = Rect(0, 0, 20, 20);
            limp.coords_instala[0] = 5;
            limp.coords_instala[1] = 5;
            Assert.False(gdb.exporta(limp, false));
            Assert.StartsWith("Error, la instalación sal/lleg está en la zona restringida", gdb.err_st);
            // The data file was already written before the facility check failed. Of the three
            // mechanised kerbs, only the one at (50,50) lies outside the restriction, so one row
            // remains.
            Assert.Equal(1, Filas(""));
        }

        [Fact]
        public void Recogida_exporta_fraccion_y_carga_con_las_cargas_del_csv()
        {
            OliviaGlob.gdb_reco = new DatosGDBReco();
            OliviaGlob.gdb = OliviaGlob.gdb_reco;
            Recogida reco = new Recogida();
            reco.tipo_frac = (int)RecogidaDef.TiposFracción.Resto;
            reco.tipo_carg = (int)RecogidaDef.TiposCarga.Trasera;
            reco.geom_zonas = Rect(0, 0, 20, 20);
            // The shift rectangle covers x 0..4.5, which leaves out container 5, at x=5.
            reco.geom_turnos = Rect(0, 0, 4.5, 20);
            // The IDs and loads are parallel lists: ID 4 gets 70, ID 1 gets 55.5, and ID 99
            // matches no container.
            reco.id = new List<int> { 4, 1, 99 };
            reco.cargas = new List<double> { 70, 55.5, 10 };
            reco.coords_instala[0] = 5;
            // The facility is at (5,-1) and the unloading point at (3,11); together they widen the
            // network envelope.
            reco.coords_instala[1] = -1;
            reco.coords_descarg[0] = 3;
            reco.coords_descarg[1] = 11;

            Assert.True(OliviaGlob.gdb_reco.exporta(reco, false), OliviaGlob.gdb_reco.err_st);

            // Rear-loaded rest in zone and shift: only ID 1 (ID 2 is side-loaded, 3 organic, 4
            // outside the shift, 5 outside the zone).
            Assert.StartsWith(OliviaGlob.Paths.DirData + "Amb_" + RecogidaDef.preffracc_gdb[1] + RecogidaDef.prefcarg_gdb[0] + "_",
                OliviaGlob.Paths.PathData);
            Assert.Equal(1, Filas(""));
            // The load 55.5 comes from the list entry paired with ID 1.
            Assert.Equal(1, Filas("ID = 1 AND CARGA = 55.5"));
            // Network of the container's point grown to both facilities: (2,-1)-(5,11).
            Assert.Equal(new[] { "e1", "e2" }, FunGDB.dame_valores_consulta(OliviaGlob.Paths.PathNW, "NOMBRE", "", out int error));

            // The "other" fraction is the cfg.ini value (Otra by default).
            OliviaGlob.gdb_reco.fra_otra = "Poda";
            reco.tipo_frac = (int)RecogidaDef.TiposFracción.Otra;
            reco.geom_turnos = null;
            Assert.True(OliviaGlob.gdb_reco.exporta(reco, false), OliviaGlob.gdb_reco.err_st);
            Assert.Equal(1, Filas("ID = 6"));
            Assert.Equal(1, Filas(""));

            // No container of that fraction and loading type.
            reco.tipo_carg = (int)RecogidaDef.TiposCarga.Lateral;
            Assert.False(OliviaGlob.gdb_reco.exporta(reco, false));
            Assert.StartsWith("No existen contenedores", OliviaGlob.gdb_reco.err_st);
        }

        [Fact]
        public void Planificar_comprueba_sector_y_copia_los_sectores()
        {
            DatosGDBLimp gdb = Gdb_limp();
            // The limpieza layer has SECTOR and SECUENCIA columns, so it can be planned; the ejes
            // layer lacks them, so it cannot.
            Assert.True(gdb.comprueba_planif(null, "limpieza"));
            Assert.False(gdb.comprueba_planif(Path.Combine(OliviaGlob.Paths.PathGdbNw, "ejes"), null));

            // Planning with the sector layer: its SECTOR and SECUENCIA go onto the same lines.
            gdb.path_secto = Path.Combine(dir, "Res.gdb", "Resultados", "Barrido_Sectores");
            Limpieza limp = Bordillo_mec(Rect(0, 0, 20, 20));
            Assert.True(gdb.exporta(limp, true), gdb.err_st);
            Assert.Equal(1, Filas("FID = 1 AND SECTOR = 2 AND SECUENCIA = 7"));
            Assert.Equal(1, Filas("FID = 2 AND SECTOR = 3 AND SECUENCIA = 1"));

            // A layer without those columns can't be planned.
            gdb.path_class = Path.Combine(OliviaGlob.Paths.PathGdbNw, "ejes");
            Assert.False(gdb.exporta(limp, true));
            Assert.StartsWith("No existen en la tabla", gdb.err_st);

            // Without a layer the street axes are checked in the network GDB.
            Shp(Path.Combine(OliviaGlob.Paths.PathGdbNw, "ejes_sec.shp"), "SECTOR,SECUENCIA", new[] { L(0, 0, 10, 0) }, new object[] { 1, 1 });
            // The axis layer name is switched to a layer that does have the planning columns.
            OliviaGlob.Capas.ftclass_ejes = "ejes_sec";
            Assert.True(gdb.comprueba_planif(null, "ejes_sec"));
        }

        /// <summary>
        /// Answers the layer browser with a path (null: cancel) and each list with the given items.
        /// </summary>
        static Func<Form, bool> Elige(string capa, params string[][] listas)
        {
            // n is captured by the handler and moves on with each list form, so the first list
            // gets listas[0], the second listas[1], and so on.
            int n = 0;
            return f =>
            {
                if (f.Name == "GxDialog")
                {
                    Modal.Find<TextBox>(f, "txt_path").Text = capa ?? "";
                    // A null path cancels the browser, and it is also written as an empty text.
                    Modal.Find<Button>(f, capa == null ? "btn_cancel" : "btn_ok").PerformClick();
                    return true;
                }
                // Forms that are neither the browser nor a list are not handled here; the handler
                // returns false.
                if (!(f is ListForm))
                    return false;
                ListBox lb = Modal.Find<ListBox>(f, "listBox");
                // IndexOf gives -1 for an item that is not in the list, and SetSelected then
                // throws, so each given value must be one of the listed items.
                foreach (string v in listas[n++])
                    lb.SetSelected(lb.Items.IndexOf(v), true);
                Modal.Find<Button>(f, "bt_aceptar").PerformClick();
                return true;
            };
        }

        [Fact]
        public void Comun_elige_poligonos_e_instalacion_de_una_capa()
        {
            Comun comun = new Comun();
            // With coorsys set, the picked polygon carries that spatial reference, as the check on
            // FactoryCode shows.
            OliviaGlob.coorsys = 25830;
            string text = null, zonas = Path.Combine(OliviaGlob.Paths.PathGdbGen, "zonas");
            IGeometry geom = null;
            double x = 0, y = 0;

            // Every feature of each chosen value joins the polygon, quotes included.
            Modal.Run(() => Assert.True(comun.selec_polig("Zonas", 0, out text, out geom)),
                Elige(zonas, new[] { "NOMBRE" }, new[] { "Sur", "O'Donnell" }));
            // The chosen values are joined with no separator.
            Assert.Equal("SurO'Donnell", text);
            // The two Sur rectangles give 100 square units each and O'Donnell gives 10 by 5, so
            // the area is 100 + 100 + 50 = 250.
            Assert.Equal(250, ((IArea)geom).Area, 6);
            Assert.Equal(25830, geom.SpatialReference.FactoryCode);

            Modal.Run(() => Assert.True(comun.selec_instal("Instalación", 0, out text, out x, out y)),
                Elige(Path.Combine(OliviaGlob.Paths.PathGdbGen, "instalaciones"), new[] { "NOMBRE" }, new[] { "Planta" }));
            Assert.Equal("Planta", text);
            // Planta is the facility at (1,2).
            Assert.Equal(new[] { 1.0, 2.0 }, new[] { x, y });

            // A layer of the wrong geometry and a cancelled browse are refused.
            List<string> msgs = Modal.Run(() => Assert.False(comun.selec_instal("Instalación", 0, out text, out x, out y)),
                Elige(zonas));
            Assert.Contains("no es esriGeometryPoint", msgs.Single());
            msgs = Modal.Run(() => Assert.False(comun.selec_polig("Zonas", 0, out text, out geom)), Elige(null));
            Assert.EndsWith("No se ha seleccionado ninguna capa", msgs.Single());
        }
    }
}
