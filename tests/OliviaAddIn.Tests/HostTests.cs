/*
 * Tests the add-in's start from the host, the start window (InicioDlg), its help button, the
 * results layout, and Tab handling in TabbedPropertyGrid. The constructor backs up cfg.ini with a
 * .host suffix and makes a temp folder. If the host application is not yet set, it starts the
 * add-in once through its IExtension entry, so that later instances reuse it. Forms that appear
 * during an action are answered by handlers passed to Modal.Run: gx answers the browse dialog, and
 * maqueta chains the answers for every dialog of the layout. Dispose closes any start window that
 * is still open, clears the open flag and restores cfg.ini.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.SystemUI;
using OliviaAddIn.Internal;
using Xunit;

namespace OliviaAddIn.Tests
{
    /// <summary>
    /// The start from the host, the start window's picks, help and closing, and the layout of the
    /// example results. cfg.ini beside the add-in is backed up and restored.
    /// </summary>
    public class HostTests : IDisposable
    {
        private readonly string dir, ini, tmp;
        /// <summary>
        /// The example data folder, reached five levels up from the test assembly.
        /// </summary>
        private static readonly string datos = Path.GetFullPath(Path.Combine(
            Path.GetDirectoryName(typeof(HostTests).Assembly.Location), "../../../../../stubs/datos"));

        public HostTests()
        {
            dir = Path.GetDirectoryName(typeof(OliviaGlob).Assembly.Location);
            ini = Path.Combine(dir, "cfg.ini");
            // The backup uses a different suffix from the .bak made by the other fixture, so the
            // two never share a backup file.
            File.Copy(ini, ini + ".host", true);
            tmp = Path.Combine(Path.GetTempPath(), "host_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tmp);
            OliviaGlob.inidlg = null;
            // El anfitrión arranca el add-in una vez por proceso con su aplicación
            if (ArcMap.Application == null)
            {
                // The host application object is passed by ref as the start data of the extension.
                object hook = new MxApplicationClass();
                ((IExtension)new AddInStartupObject()).Startup(ref hook);
            }
        }

        public void Dispose()
        {
            // A start window left open by a failed test is closed before its reference is cleared.
            if (OliviaGlob.inidlg != null && !OliviaGlob.inidlg.IsDisposed)
                OliviaGlob.inidlg.Close();
            OliviaGlob.inidlg = null;
            OliviaGlob.ya_open_app = false;
            // cfg.ini is restored before its backup is removed.
            File.Copy(ini + ".host", ini, true);
            File.Delete(ini + ".host");
            Directory.Delete(tmp, true);
        }

        /// <summary>
        /// Loads the settings and can clear both GDB paths so the window opens without them. It
        /// marks the application as open, shows a new start window and waits until it is visible.
        /// </summary>
        private static InicioDlg abre_inicio(bool sin_gdb = false)
        {
            string err;
            Assert.True(OliviaGlob.lee_ini_gen(out err), err);
            if (sin_gdb)
                OliviaGlob.Paths.PathGdbGen = OliviaGlob.Paths.PathGdbNw = null;
            OliviaGlob.inidlg = new InicioDlg();
            OliviaGlob.ya_open_app = true;
            OliviaGlob.inidlg.Show();
            Modal.Until(() => OliviaGlob.inidlg.Visible);
            return OliviaGlob.inidlg;
        }

        /// <summary>Answers the browse dialog with a path (null cancels).</summary>
        private static bool gx(Form f, string path)
        {
            // Forms other than the browse dialog return false so the caller can handle them; a
            // null path is written as an empty text and cancels.
            if (f.Name != "GxDialog") return false;
            Modal.Find<TextBox>(f, "txt_path").Text = path ?? "";
            Modal.Find<Button>(f, path == null ? "btn_cancel" : "btn_ok").PerformClick();
            return true;
        }

        [Fact]
        public void Arranque_boton_abre_inicio_y_rechaza_sin_ini_o_dll()
        {
            // GetHook returns the same application object that the host start stored.
            Assert.Same(ArcMap.Application, AddInStartupObject.GetHook<IMxApplication>());
            Assert.IsAssignableFrom<IMxDocument>(ArcMap.Document);

            ICommand boton = new ButtonInicio();
            Assert.True(boton.Enabled);

            // Sin cfg.ini (Dispose lo repone)
            File.Delete(ini);
            var msgs = Modal.Run(() => boton.OnClick());
            // The file is put back at once, so the following clicks can read their settings.
            File.Copy(ini + ".host", ini);
            Assert.Contains(msgs, m => m.StartsWith("No se encuentra el archivo de configuración"));
            Assert.Null(OliviaGlob.inidlg);

            // El ejecutable de las pruebas hace de anfitrión: sin igt_base.dll a su lado se niega
            string dll = Path.Combine(Application.StartupPath, "igt_base.dll");
            Assert.False(File.Exists(dll));
            msgs = Modal.Run(() => boton.OnClick());
            Assert.Contains(msgs, m => m.StartsWith("No se encuentran las librerías necesarias"));
            Assert.Null(OliviaGlob.inidlg);

            // The library is copied from the add-in folder, and the finally block deletes it again
            // even if the click throws.
            File.Copy(Path.Combine(dir, "igt_base.dll"), dll);
            try { msgs = Modal.Run(() => boton.OnClick()); }
            finally { File.Delete(dll); }
            Assert.Empty(msgs);
            Assert.True(OliviaGlob.inidlg.Visible);
            // The button stays disabled while the start window is open and is enabled again once
            // the window closes.
            Assert.False(boton.Enabled);
            OliviaGlob.inidlg.Close();
            Assert.True(Modal.Until(() => boton.Enabled));
        }

        [Fact]
        public void Inicio_elige_gdb_y_red_cancela_y_al_cerrar_borra_temporales()
        {
            // The window opens without GDBs, so the cleaning button starts disabled.
            InicioDlg dlg = abre_inicio(true);
            Button gdb = Modal.Find<Button>(dlg, "button_gdb"), nw = Modal.Find<Button>(dlg, "button_nw");
            Button limp = Modal.Find<Button>(dlg, "button_limp");
            Assert.False(limp.Enabled);

            // A work GDB alone does not enable the cleaning button; the network must also be
            // chosen.
            Modal.Run(() => gdb.PerformClick(), f => gx(f, Path.Combine(datos, "Trabajo.gdb")));
            Assert.Equal(Path.Combine(datos, "Trabajo.gdb"), OliviaGlob.Paths.PathGdbGen);
            Assert.False(limp.Enabled);
            Modal.Run(() => nw.PerformClick(), f => gx(f, Path.Combine(datos, "Red.gdb")));
            Assert.Equal("Red Navegable : " + Path.Combine(datos, "Red.gdb"), nw.Text);
            Assert.True(limp.Enabled && Modal.Find<Button>(dlg, "button_resi").Enabled && Modal.Find<Button>(dlg, "button_maqueta").Enabled);

            // Al cancelar pregunta: No vuelve a abrir el explorador, Sí lo deja
            var respuestas = new[] { DialogResult.No, DialogResult.Yes };
            int preguntas = 0;
            // The handler cancels every browse. The first question is answered No, which opens the
            // browser again, and the second is answered Yes, so exactly two questions are asked.
            Modal.Run(() => nw.PerformClick(), f =>
            {
                if (gx(f, null)) return true;
                f.DialogResult = respuestas[preguntas++];
                f.Close();
                return true;
            });
            Assert.Equal(2, preguntas);
            // After cancelling, the button text goes back to its prompt, trailing space included.
            Assert.Equal("Seleccionar NW ", nw.Text);
            Assert.False(limp.Enabled);

            // On closing, the window deletes the Amb_ file from the data folder but leaves the PDF
            // in place.
            string temporal = Path.Combine(OliviaGlob.Paths.DirData, "Amb_prueba.shp");
            string otro = Path.Combine(OliviaGlob.Paths.DirData, "mapa.pdf");
            File.WriteAllText(temporal, "");
            File.WriteAllText(otro, "");
            dlg.Close();
            Assert.False(OliviaGlob.ya_open_app);
            Assert.False(File.Exists(temporal));
            Assert.True(File.Exists(otro));
            File.Delete(otro);
        }

        [Fact]
        public void Ayuda_abre_el_manual_o_avisa_que_falta()
        {
            InicioDlg dlg = abre_inicio();
            Button help = Modal.Find<Button>(dlg, "btn_help");
            var msgs = Modal.Run(() => help.PerformClick());
            // El manual se encuentra junto al add-in (aquí no hay visor de PDF que lo abra)
            Assert.DoesNotContain(msgs, m => m.StartsWith("No se encuentra"));

            // Un "manual" ejecutable deja ver que se abre el de PathWork
            string abierto = Path.Combine(tmp, "abierto"), manual = Path.Combine(dir, "Prueba_host.pdf");
            // The "manual" is a shell script saved with a .pdf extension and made executable.
            // Opening it runs the script, which creates the abierto file, so that file proves the
            // manual was opened.
            File.WriteAllText(manual, "#!/bin/sh\ntouch " + abierto + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + manual).WaitForExit();
            // manual is given without extension, and help looks for that name plus ".pdf".
            OliviaGlob.manual = "Prueba_host";
            // The click opens the file without waiting, so Until waits, with 5000 as its limit,
            // for the marker file to appear.
            try { msgs = Modal.Run(() => { help.PerformClick(); Modal.Until(() => File.Exists(abierto), 5000); }); }
            finally { File.Delete(manual); }
            Assert.Empty(msgs);
            Assert.True(File.Exists(abierto));

            // A name with no file beside it gives a message naming No_existe.pdf.
            OliviaGlob.manual = "No_existe";
            msgs = Modal.Run(() => help.PerformClick());
            Assert.Contains(msgs, m => m.StartsWith("No se encuentra el archivo No_existe.pdf"));
        }

        /// <summary>Simulates a key pressed in form (its KeyDown event).</summary>
        private static void tecla(Form form, Keys k)
        {
            // OnKeyDown is protected, so it is called through reflection; the form's KeyDown
            // handlers run without a real key press.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new KeyEventArgs(k) });
        }

        /// <summary>Last property of the grid, in display order.</summary>
        private static GridItem ultima(PropertyGrid grid)
        {
            // Climbs from the selected item to the root, then keeps taking the last child until it
            // reaches an item with no children.
            GridItem item = grid.SelectedGridItem;
            while (item.Parent != null) item = item.Parent;
            while (item.GridItems.Count > 0) item = item.GridItems[item.GridItems.Count - 1];
            return item;
        }

        /// <summary>
        /// Lays out capa of gdb from a new start window with the example images and seven texts;
        /// saves the document as doc, or cancels the save when doc is null.
        /// </summary>
        private static List<string> maqueta(string gdb, string capa, string doc, List<string> capas_vistas = null)
        {
            // Each layout starts from a new start window.
            InicioDlg dlg = abre_inicio();
            return Modal.Run(() => Modal.Find<Button>(dlg, "button_maqueta").PerformClick(), f =>
            {
                // The browse dialog is answered with the results GDB.
                if (gx(f, gdb)) return true;
                if (f is ListCapasMaqueta)
                {
                    var lista = Modal.Find<ListBox>(f, "listBox_maqueta");
                    // Records every layer the list offers before picking the requested one.
                    capas_vistas?.AddRange(lista.Items.Cast<string>());
                    lista.SelectedItem = capa;
                    Modal.Find<Button>(f, "bt_acept").PerformClick();
                    return true;
                }
                var txt = f as EditTxtPlant;
                if (txt != null)
                {
                    // Fills the seven template texts as "Texto 0" to "Texto 6", which the checks
                    // later find in the document.
                    for (int i = 0; i < 7; i++) txt.props.campos_plant[i] = "Texto " + i;
                    Modal.Find<Button>(f, "button1").PerformClick();
                    return true;
                }
                // The image dialogs are told apart by their titles, and Modal.Fichero answers each
                // with the path of an example image.
                if (f.Text.Contains("imagen del cliente")) Modal.Fichero(f, Path.Combine(datos, "cliente.png"));
                else if (f.Text.Contains("imagen del licitador")) Modal.Fichero(f, Path.Combine(datos, "licitador.jpg"));
                else if (f.Text.StartsWith("Guardar Documento"))
                {
                    if (doc != null) Modal.Fichero(f, doc);
                    else f.Controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick();
                }
                else return false;
                return true;
            });
        }

        [Fact]
        public void Maqueta_de_resultados_guarda_documento_con_sectores_textos_e_imagenes()
        {
            string gdb = Path.Combine(tmp, "Resultados.gdb");
            // The example results GDB is copied into the temp folder, so that layout runs do not
            // change the example data. Each destination is the new root plus the file's path
            // relative to the source.
            foreach (string f in Directory.GetFiles(Path.Combine(datos, "Resultados.gdb"), "*", SearchOption.AllDirectories))
            {
                string dest = gdb + f.Substring(Path.Combine(datos, "Resultados.gdb").Length);
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                File.Copy(f, dest);
            }
            string doc = Path.Combine(tmp, "Barrido_Ruta.mxd");
            var capas = new List<string>();
            var msgs = maqueta(gdb, "Barrido_Ruta", doc, capas);
            // The layer list offers exactly the route and sector layers.
            Assert.Equal(new[] { "Barrido_Ruta", "Barrido_Sectores" }, capas.OrderBy(s => s));
            Assert.Empty(msgs);
            Assert.True(File.Exists(Path.Combine(gdb, "Municipio", "Villaverde.shp")));
            // Finishing the layout clears the open flag.
            Assert.False(OliviaGlob.ya_open_app);

            // The saved document is read as text lines and checked line by line.
            string[] lin = File.ReadAllLines(doc);
            Assert.Contains("Titulo: Barrido_Ruta", lin);
            Assert.Contains("  Capa: Barrido_Ruta; valores unicos de SECTOR: 1, 2, 3", lin);
            Assert.Contains("  Capa: Barrido_Control", lin);
            Assert.Contains("  Capa: Villaverde", lin);
            for (int i = 0; i < 7; i++)
                Assert.Contains(lin, l => l.StartsWith("Elemento: Texto \"- Texto " + i + "\""));
            // One text element is the current month and year, with the month as a name,
            // upper-cased.
            Assert.Contains(lin, l => l.StartsWith("Elemento: Texto \"" + DateTime.Today.ToString("MMMM/yyyy").ToUpper() + "\""));
            Assert.Contains(lin, l => l.StartsWith("Elemento: Escala \"1/"));
            Assert.Contains(lin, l => l.StartsWith("Elemento: Imagen \"" + Path.Combine(datos, "cliente.png") + "\""));
            // La del licitador va al fondo
            Assert.StartsWith("Elemento: Imagen \"" + Path.Combine(datos, "licitador.jpg") + "\"", lin.First(l => l.StartsWith("Elemento:")));

            // Cancelar el guardado no guarda nada
            File.Delete("Barrido_Sectores");
            Assert.Empty(maqueta(gdb, "Barrido_Sectores", null));
            // Cancelling writes neither the plain name nor a .mxd file.
            Assert.False(File.Exists("Barrido_Sectores") || File.Exists("Barrido_Sectores.mxd"));

            // Una capa fuera de todo municipio se rechaza con su mensaje
            NetTopologySuite.IO.Esri.Shapefile.WriteAllFeatures(new[] { new NetTopologySuite.Features.Feature(
                new NetTopologySuite.Geometries.GeometryFactory().ToGeometry(new NetTopologySuite.Geometries.Envelope(0, 10, 0, 10)),
                new NetTopologySuite.Features.AttributesTable { { "SECTOR", 1 } }) }, Path.Combine(gdb, "Resultados", "Lejos_Sectores.shp"));
            Assert.Equal(new[] { "No se encuentra el municipio sobre el que se está realizando el estudio" }, maqueta(gdb, "Lejos_Sectores", doc));
        }

        [Fact]
        public void Textos_de_maqueta_tab_pasa_de_propiedad_solo_con_foco_en_la_rejilla()
        {
            var txt = new EditTxtPlant();
            txt.Show();
            var grid = Modal.Find<TabbedPropertyGrid>(txt, "propertyGrid_txtplant");
            var boton = Modal.Find<Button>(txt, "button1");
            // Con el foco en la rejilla y el puntero fuera, Tab pasa a la propiedad siguiente
            grid.Focus();
            // The pointer is moved 50 pixels beyond the window's bottom-right corner, so it is not
            // over the grid.
            Cursor.Position = new System.Drawing.Point(txt.Right + 50, txt.Bottom + 50);
            GridItem antes = grid.SelectedGridItem;
            tecla(txt, Keys.Tab);
            Assert.NotSame(antes, grid.SelectedGridItem);
            // Tras la última, al botón
            grid.SelectedGridItem = ultima(grid);
            tecla(txt, Keys.Tab);
            Assert.True(boton.Focused);
            // Con el foco en el botón y el puntero sobre la rejilla, la rejilla no se mueve
            Cursor.Position = grid.PointToScreen(new System.Drawing.Point(20, 20));
            antes = grid.SelectedGridItem;
            tecla(txt, Keys.Tab);
            Assert.Same(antes, grid.SelectedGridItem);
            txt.Close();

            // Rejilla la última en el orden de tabulación: tras su última propiedad vuelve al primer control
            var form = new Form();
            var caja = new TextBox();
            var rejilla = new TabbedPropertyGrid { SelectedObject = new EditTxtPlantProps() };
            form.Controls.Add(caja);
            form.Controls.Add(rejilla);
            // SetParent hands the grid its form before the form is shown.
            rejilla.SetParent(form);
            form.Show();
            rejilla.Focus();
            rejilla.SelectedGridItem = ultima(rejilla);
            tecla(form, Keys.Tab);
            Assert.True(caja.Focused);
            form.Close();
        }
    }
}
