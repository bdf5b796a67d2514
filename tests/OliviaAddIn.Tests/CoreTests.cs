/*
 * Tests of the add-in's configuration and run path, all working through the static state of
 * OliviaGlob, LimpiezaDef and RecogidaDef. Each test first loads cfg.ini with lee_ini_gen. It then
 * checks that edits saved from the cleaning-fields window survive a reread, that the ambit filters
 * pick the right layers from shapefiles written to a temporary folder, and that EjecutaLimp runs,
 * finishes and cancels through its progress window. Because cfg.ini is one shared file on disk,
 * the constructor copies it to a backup and Dispose copies the backup back. Window steps run
 * inside Modal.Run, and the tests assert that the list of messages it returns is empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using Xunit;

namespace OliviaAddIn.Tests
{
    /// <summary>
    /// cfg.ini, the cleaning filters, and a run against the engine stand-in. cfg.ini beside the
    /// add-in is backed up before each test and restored after it.
    /// </summary>
    public class CoreTests : IDisposable
    {
        /// <summary>
        /// ini is the cfg.ini beside the add-in assembly, bak is its backup, and tmp is a folder
        /// unique to this test instance.
        /// </summary>
        private readonly string ini, bak, tmp;

        public CoreTests()
        {
            // The path comes from OliviaGlob's assembly, so it is the file lee_ini_gen reads; the
            // error test shows this by deleting it and getting "cfg.ini" in the error.
            ini = Path.Combine(Path.GetDirectoryName(typeof(OliviaGlob).Assembly.Location), "cfg.ini");
            bak = ini + ".bak";
            // Overwrite is true, so a backup left by an earlier interrupted run does not make the
            // copy throw.
            File.Copy(ini, bak, true);
            // The "N" format gives the GUID as 32 hex digits without dashes, so two instances
            // never share a folder.
            tmp = Path.Combine(Path.GetTempPath(), "core_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tmp);
        }

        public void Dispose()
        {
            // The restore must come before the backup is deleted; otherwise a test that rewrote or
            // deleted cfg.ini would leave the next test without its settings.
            File.Copy(bak, ini, true);
            File.Delete(bak);
            Directory.Delete(tmp, true);
            // The start window is static state, and arranca sets it, so it is cleared here rather
            // than left for the next test.
            OliviaGlob.inidlg = null;
        }

        /// <summary>
        /// Loads cfg.ini into the static settings and fails the test with the returned error text
        /// when loading fails.
        /// </summary>
        private static void lee()
        {
            string err;
            Assert.True(OliviaGlob.lee_ini_gen(out err), err);
        }

        /// <summary>
        /// Writes the features as a shapefile at path; the folder it goes in stands for a GDB in
        /// these tests.
        /// </summary>
        private static void shp(string path, params Feature[] feats)
        {
            NetTopologySuite.IO.Esri.Shapefile.WriteAllFeatures(feats, path);
        }

        private static Feature linea(double x, string ent, string mec)
        {
            var geom = new LineString(new[] { new Coordinate(x, 0), new Coordinate(x + 10, 0) });
            var at = new AttributesTable { { "ENTIDAD", ent } };
            if (mec != null) at.Add("MECANIZ", mec);
            return new Feature(geom, at);
        }

        /// <summary>
        /// Builds a point at (x,5) with only an ENTIDAD attribute.
        /// </summary>
        private static Feature punto(double x, string ent)
        {
            return new Feature(new Point(x, 5), new AttributesTable { { "ENTIDAD", ent } });
        }

        /// <summary>
        /// Checks the loaded values: a relative GDB path resolved against the ini folder, a data
        /// folder that exists and ends with a separator, a treatment time, and a filter built from
        /// the entity and mechanised fields.
        /// </summary>
        [Fact]
        public void Ini_se_lee_cambia_guarda_y_relee()
        {
            lee();
            string dir = Path.GetDirectoryName(ini);
            Assert.Equal(Path.GetFullPath(Path.Combine(dir, "../../../../../stubs/datos/Trabajo.gdb")), OliviaGlob.Paths.PathGdbGen);
            Assert.True(Directory.Exists(OliviaGlob.Paths.DirData));
            Assert.EndsWith(Path.DirectorySeparatorChar.ToString(), OliviaGlob.Paths.DirData);
            Assert.Equal("Principal", OliviaGlob.df_princip);
            Assert.Equal(30, LimpiezaDef.tiempos_tto[(int)LimpiezaDef.TiposTto.TtoBarrMan]);
            Assert.Equal("ENTIDAD = 'Bordillo' AND MECANIZ = 'S'", LimpiezaDef.filtro_str[(int)LimpiezaDef.AmbitsTra.AmbBordLibreMec]);
            Assert.Equal("Otra", OliviaGlob.lee_ini("Recogida", "fra_otra"));

            // Lo que cambian los diálogos, guardado con el botón del de campos de limpieza
            OliviaGlob.Paths.PathGdbNw = tmp;
            // These in-memory edits are not made through the window, yet the check after the
            // reread expects them, so the save button writes this state as well.
            RecogidaDef.campos.cons_id = "IDENT";
            RecogidaDef.kgrec_cont = 321;
            RecogidaDef.tipos_fracc_str[0] = "Org2";
            var msgs = Modal.Run(() =>
            {
                var limp = new LimpCampos(null);
                limp.Show();
                // Reset devuelve lo que había al abrir
                limp.props.atr_bord = "otro";
                Modal.Find<Button>(limp, "button_reset").PerformClick();
                Assert.Equal("Bordillo", LimpiezaDef.Atributos.atr_bord);
                // A value with a quote tests escaping: it is saved as Bord'e, and the rebuilt
                // filter doubles the quote to 'Bord''e', as the check below shows.
                limp.props.atr_bord = "Bord'e";
                Modal.Find<Button>(limp, "button_guardar").PerformClick();
                limp.Close();
            });
            Assert.Empty(msgs);

            // Everything is overwritten in memory before the reread, so matching values afterwards
            // can only have come from the file.
            LimpiezaDef.Atributos.atr_bord = "x";
            RecogidaDef.campos.cons_id = "x";
            RecogidaDef.kgrec_cont = 0;
            RecogidaDef.tipos_fracc_str[0] = "x";
            OliviaGlob.Paths.PathGdbNw = null;
            lee();
            Assert.Equal(tmp, OliviaGlob.Paths.PathGdbNw);
            Assert.Equal("Bord'e", LimpiezaDef.Atributos.atr_bord);
            Assert.Equal("ENTIDAD = 'Bord''e' AND MECANIZ = 'N'", LimpiezaDef.filtro_str[(int)LimpiezaDef.AmbitsTra.AmbBordLibreNoMec]);
            Assert.Equal("IDENT", RecogidaDef.campos.cons_id);
            Assert.Equal(321, RecogidaDef.kgrec_cont);
            Assert.Equal("Org2", RecogidaDef.tipos_fracc_str[0]);
            // Las demás líneas siguen como estaban
            string[] lineas = File.ReadAllLines(ini);
            // An equal line count means the save rewrote existing keys in place rather than
            // appending new lines.
            Assert.Equal(File.ReadAllLines(bak).Length, lineas.Length);
            Assert.Contains("ttoBarMan=30", lineas);
        }

        /// <summary>
        /// Builds a work GDB and a network GDB as folders of shapefiles, then checks which ambits
        /// the data offers and the query built for two of them.
        /// </summary>
        [Fact]
        public void Filtros_de_ambitos_eligen_los_de_la_gdb()
        {
            lee();
            string gen = Path.Combine(tmp, "Trabajo.gdb"), nw = Path.Combine(tmp, "Red.gdb");
            Directory.CreateDirectory(gen);
            Directory.CreateDirectory(nw);
            shp(Path.Combine(nw, "ejes.shp"), linea(0, "calle", null));
            shp(Path.Combine(gen, "limpieza.shp"), linea(0, "Bordillo", "S"), linea(20, "Acera", "N"),
                linea(40, "Ca'ida", "S"), linea(60, "Aparcamientos", "S"));
            shp(Path.Combine(gen, "contenedores.shp"), punto(0, "x"));
            shp(Path.Combine(gen, "mobiliario.shp"), punto(0, "Papelera"), punto(5, "Pipican2"));
            OliviaGlob.Paths.PathGdbGen = gen;
            OliviaGlob.Paths.PathGdbNw = nw;
            // atr_hoja is given a quoted value before forma_filtros_limp, so the rebuilt filters
            // include it.
            LimpiezaDef.Atributos.atr_hoja = "Ca'ida";
            OliviaGlob.forma_filtros_limp();

            var gdb = new DatosGDBLimp();
            var limp = new Limpieza();
            // lee_amb_gdb returns one flag for each of the 15 ambits; with these layers exactly
            // indexes 0, 1, 5, 8, 10 and 11 are expected to be set.
            bool[] amb = gdb.lee_amb_gdb(limp);
            var esperado = new bool[15];
            esperado[0] = esperado[1] = esperado[5] = esperado[8] = esperado[10] = esperado[11] = true;
            Assert.Equal(esperado, amb);

            // Selects ambits 1 and 5; the ambit code below joins them as two-digit numbers, giving
            // "_A0105".
            limp.amb_tra_sel[1] = limp.amb_tra_sel[5] = true;
            string ambitos, clase;
            // The query comes back as the return value, and the ambit code and class name come
            // back as out values; the class is then counted in the work GDB with that query.
            string consul = gdb.dame_consul_amb_clas(limp, out ambitos, out clase);
            Assert.Equal(2, FunGDB.cuenta_filas_ftclass(gen, clase, consul));
            Assert.Equal("_A0105", ambitos);
        }

        /// <summary>
        /// Starts a run of the engine stand-in on a data file of three records and returns its
        /// progress window.
        /// </summary>
        private ProgresoEjec arranca(LimpiezaDlg lim, OliviaDef.GeneralDef.ModosCalcu modo = OliviaDef.GeneralDef.ModosCalcu.SECTORIZACION)
        {
            // The settings are reloaded on every call, because the engine address and paths below
            // depend on them.
            lee();
            // The engine is reached at the first local IP address.
            OliviaGlob.ip = OliviaGlob.dame_local_ips()[0];
            // A new start window holds lim as its cleaning dialog, so the run can hand control
            // back to it.
            OliviaGlob.inidlg = new InicioDlg();
            OliviaGlob.inidlg.lim = lim;
            string data = Path.Combine(tmp, "Amb_T05_A01_20260101_1200.shp");
            // The data has three records, which is where the "3 ámbitos" in the progress texts
            // comes from.
            shp(data, linea(0, "Bordillo", "S"), linea(20, "Bordillo", "S"), linea(40, "Bordillo", "S"));
            OliviaGlob.Paths.PathData = data;
            OliviaGlob.Paths.PathNW = data;
            var ej = new EjecutaLimp();
            // configura_ops_geo must succeed before ejec; here it is given treatment type 5 and
            // the requested calculation mode.
            Assert.True(ej.configura_ops_geo(new Limpieza { tipo_tto = 5 }, (int)modo));
            OliviaGlob.tip_oliv = OliviaDef.GeneralDef.TiposOliv.limpieza;
            // lim is disabled here, and the tests wait for it to become enabled again, which shows
            // that the end of a run re-enables it.
            lim.Enabled = false;
            Assert.True(ej.ejec(), ej.err_str);
            // Single throws if there is no visible progress window or more than one, so an earlier
            // run's window must already be hidden.
            return Application.OpenForms.OfType<ProgresoEjec>().Single(f => f.Visible);
        }

        /// <summary>
        /// Runs three times inside one Modal.Run: a sectorisation to the end, a planning run whose
        /// permutations are stopped, and a sectorisation cancelled partway.
        /// </summary>
        [Fact]
        public void Ejecucion_llega_a_sectores_fin_y_se_cancela()
        {
            lee();
            var lim = new LimpiezaDlg();
            var msgs = Modal.Run(() =>
            {
                ProgresoEjec prog = arranca(lim);
                var label = Modal.Find<Label>(prog, "label_progr");
                var boton = Modal.Find<Button>(prog, "button_canc");
                // Until polls the condition; the button text turns to "Finalizar" when the run
                // ends, and the label text is shown if the wait fails.
                Assert.True(Modal.Until(() => boton.Text == "Finalizar"), label.Text);
                Assert.Equal("Finalizada sectorización\n 3 ámbitos procesados", label.Text);
                // Clicking Finalizar hides the progress window and gives control back to lim.
                boton.PerformClick();
                Assert.True(Modal.Until(() => !prog.Visible && lim.Enabled));
                // The planning button is only enabled after a sectorisation that succeeds; the
                // cancelled run below checks the other case.
                Assert.True(Modal.Find<Button>(lim, "button_planif").Enabled);
                // No geofoto process is left running after the run closes.
                Assert.Empty(Process.GetProcessesByName("geofoto"));

                // Planificación: el botón para las permutaciones y la ejecución sigue hasta el final
                prog = arranca(lim, OliviaDef.GeneralDef.ModosCalcu.PLANIFICACION);
                label = Modal.Find<Label>(prog, "label_progr");
                boton = Modal.Find<Button>(prog, "button_canc");
                // During planning the button reads "Parar permu."; clicking it stops only the
                // permutations, switches the button back to "Cancelar", and the run still goes on
                // to the end.
                Assert.True(Modal.Until(() => boton.Text == "Parar permu."), label.Text);
                Assert.Equal("Calculando permutaciones de 3 ámbitos", label.Text);
                boton.PerformClick();
                Assert.Equal("Cancelar", boton.Text);
                Assert.True(Modal.Until(() => boton.Text == "Finalizar"), label.Text);
                Assert.Equal("Finalizada planificación\n 3 ámbitos procesados", label.Text);
                boton.PerformClick();
                Assert.True(Modal.Until(() => !prog.Visible && lim.Enabled));
                Assert.Empty(Process.GetProcessesByName("geofoto"));

                // Cancelada a mitad: termina sin éxito y también cierra el motor
                Modal.Find<Button>(lim, "button_planif").Enabled = false;
                prog = arranca(lim);
                label = Modal.Find<Label>(prog, "label_progr");
                // The test waits until processing has started, so the cancel lands in the middle
                // of the run.
                Assert.True(Modal.Until(() => label.Text == "Procesando 3 ámbitos"), label.Text);
                Modal.Find<Button>(prog, "button_canc").PerformClick();
                Assert.True(Modal.Until(() => !prog.Visible && lim.Enabled));
                Assert.False(Modal.Find<Button>(lim, "button_planif").Enabled);
                Assert.Empty(Process.GetProcessesByName("geofoto"));
            });
            Assert.Empty(msgs);
            lim.Dispose();
        }

        /// <summary>
        /// A missing cfg.ini, a missing coorsys key and a puerto value that is not a number each
        /// make lee_ini_gen return false, with the file or key named in the error.
        /// </summary>
        [Fact]
        public void Errores_de_configuracion_y_de_arranque_del_motor()
        {
            string err;
            File.Delete(ini);
            Assert.False(OliviaGlob.lee_ini_gen(out err));
            Assert.Contains("cfg.ini", err);

            string[] lineas = File.ReadAllLines(bak);
            // Writes the backup again without the coorsys line.
            File.WriteAllLines(ini, lineas.Where(l => !l.StartsWith("coorsys=")));
            Assert.False(OliviaGlob.lee_ini_gen(out err));
            Assert.Contains("coorsys", err);

            // Replaces the puerto value with text that cannot be parsed as a number.
            File.WriteAllLines(ini, lineas.Select(l => l.StartsWith("puerto=") ? "puerto=abc" : l));
            Assert.False(OliviaGlob.lee_ini_gen(out err));
            Assert.Contains("puerto", err);

            File.Copy(bak, ini, true);
            lee();
            // The GeoFoto path points to something that does not exist in the temp folder, so ejec
            // fails with a message naming GeoFoto and no progress window becomes visible.
            OliviaGlob.Paths.PathGeofoto = Path.Combine(tmp, "geofoto");
            var ej = new EjecutaLimp();
            Assert.False(ej.ejec());
            Assert.Contains("GeoFoto", ej.err_str);
            Assert.DoesNotContain(Application.OpenForms.OfType<ProgresoEjec>(), f => f.Visible);
        }
    }
}
