using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace OliviaAddIn.Tests
{
    /// <summary>
    /// The module windows, opened from InicioDlg as the program does, with the example data of
    /// stubs/datos (cfg.ini) and the engine stand-in.
    /// </summary>
    public class WindowTests
    {
        // Lee cfg.ini y la IP como ButtonInicio, abre InicioDlg y pulsa el botón del módulo
        private static void abre(string boton)
        {
            string err;
            Assert.True(OliviaGlob.lee_ini_gen(out err), err);
            OliviaGlob.ip = OliviaGlob.dame_local_ips()[0];
            OliviaGlob.inidlg = new InicioDlg();
            OliviaGlob.inidlg.Show();
            Modal.Find<Button>(OliviaGlob.inidlg, boton).PerformClick();
        }

        // Al cerrar el módulo vuelve a verse InicioDlg
        private static void cierra(Form f)
        {
            f.Close();
            Assert.True(OliviaGlob.inidlg.Visible);
            OliviaGlob.inidlg.Close();
            OliviaGlob.inidlg = null;
        }

        // Configuración que recibió el motor en la última ejecución
        private static string cfg;

        /// <summary>
        /// Clicks the run button; when a run starts, waits for its end and closes the progress
        /// window with "Finalizar", as the user does, which gives the window back.
        /// </summary>
        private static List<string> pulsa(Form f, string boton)
        {
            return Modal.Run(() =>
            {
                Modal.Find<Button>(f, boton).PerformClick();
                if (f.Enabled)
                    return;
                Button fin = null;
                Assert.True(Modal.Until(() => (fin = Application.OpenForms.OfType<ProgresoEjec>()
                    .Select(p => Modal.Find<Button>(p, "button_canc")).FirstOrDefault()) != null && fin.Text == "Finalizar"));
                cfg = (string)typeof(ProgresoEjec).GetField("str_cfg", System.Reflection.BindingFlags.NonPublic
                    | System.Reflection.BindingFlags.Instance).GetValue(fin.FindForm());
                fin.PerformClick();
                Assert.True(Modal.Until(() => f.Enabled));
            });
        }

        /// <summary>
        /// Opens the CSV fill-data window of reco and runs hace on it; the file picker gets csv.
        /// </summary>
        private static List<string> datos_csv(RecogidaDlg reco, string csv, System.Action<Form> hace)
        {
            return Modal.Run(() => Modal.Find<Button>(reco, "button_csv").PerformClick(), f =>
            {
                if (f is DatosCsv)
                    f.BeginInvoke((System.Action)(() => hace(f)));
                else if (f.Text == "Abrir tabla de datos")
                    Modal.Fichero(f, csv);
                else
                    return false;
                return true;
            });
        }

        [Fact]
        public void Limpieza_ofrece_ambitos_y_sectoriza()
        {
            abre("button_limp");
            LimpiezaDlg lim = OliviaGlob.inidlg.lim;
            Assert.True(lim.Visible);
            Assert.False(OliviaGlob.inidlg.Visible);

            // Tratamiento 0 admite aceras (4, 5) y peatonales (6, 7); no hay peatonales no mec.
            Modal.Find<ComboBox>(lim, "comboBox_tto").SelectedIndex = 0;
            CheckedListBox amb = Modal.Find<CheckedListBox>(lim, "checkedListBox_amb");
            Assert.Equal(new[] { LimpiezaDef.ambits_tra_str[4], LimpiezaDef.ambits_tra_str[5],
                LimpiezaDef.ambits_tra_str[6] }, amb.Items.Cast<string>());
            Assert.Equal(LimpiezaDef.tiempos_tto[0], lim.limp.t_tto);

            amb.SetItemChecked(1, true);
            Button planif = Modal.Find<Button>(lim, "button_planif");
            Assert.False(planif.Enabled);
            Assert.Empty(pulsa(lim, "button_secto"));
            Assert.Equal(new[] { 5 }, Enumerable.Range(0, 15).Where(i => lim.limp.amb_tra_sel[i]));
            Assert.True(File.Exists(OliviaGlob.Paths.PathData));
            Assert.True(File.Exists(OliviaGlob.Paths.PathNW));
            Assert.True(planif.Enabled);

            cierra(lim);
        }

        [Fact]
        public void Limpieza_rechaza_sin_ambito_y_ejes_sin_poligono()
        {
            abre("button_limp");
            LimpiezaDlg lim = OliviaGlob.inidlg.lim;
            // Tratamiento 7: ejes de calle, bordillos libres mec. y con aparcamiento
            Modal.Find<ComboBox>(lim, "comboBox_tto").SelectedIndex = 7;
            CheckedListBox amb = Modal.Find<CheckedListBox>(lim, "checkedListBox_amb");
            Assert.Equal(LimpiezaDef.ambits_tra_str[0], amb.Items[0]);

            Assert.Equal(new[] { "Error al configurar consulta" }, pulsa(lim, "button_secto"));
            amb.SetItemChecked(0, true);
            Assert.Equal(new[] { "Al emplear ejes de calle como ámbitos es necesario indicar polígono de exportación" },
                pulsa(lim, "button_secto"));
            Assert.False(Modal.Find<Button>(lim, "button_planif").Enabled);

            cierra(lim);
        }

        [Fact]
        public void Recogida_ofrece_capacidades_y_sectoriza()
        {
            abre("button_resi");
            RecogidaDlg reco = OliviaGlob.inidlg.reco;

            // 2 ejes: carga superior 14 a 18 m3, bilateral 16 y 17, trasera 8 a 17 con 12 por defecto
            Modal.Find<ComboBox>(reco, "comboBox_vehic").SelectedIndex = 1;
            ComboBox carg = Modal.Find<ComboBox>(reco, "comboBox_carg");
            ComboBox capac = Modal.Find<ComboBox>(reco, "comboBox_capac");
            carg.SelectedIndex = 2;
            Assert.Equal(new[] { 14, 16, 18 }, capac.Items.Cast<int>());
            carg.SelectedIndex = 3;
            Assert.Equal(new[] { 16, 17 }, capac.Items.Cast<int>());
            carg.SelectedIndex = 0;
            Assert.Equal(new[] { 8, 10, 12, 14, 16, 17 }, capac.Items.Cast<int>());
            Assert.Equal(12, capac.SelectedItem);
            Assert.Equal(RecogidaDef.t_vaci[0], reco.reco.t_vaci);
            Assert.Equal(RecogidaDef.ancho_vehic[1], reco.reco.anch_vehic);

            // Llenado del CSV en la fecha de inicio: contenedor 7 al 80 %, el 3 sin dato cuenta lleno
            string csv = Path.Combine(Path.GetTempPath(), "llenado.csv");
            File.WriteAllLines(csv, new[] { "ID;FECHA;LLENADO", "7;01/01/2026 0:00;80", "3;01/01/2026 0:00;", "7;02/01/2026 0:00;50" });
            // Sin elegir si se hace la media no se acepta, y al cerrar no queda nada
            Assert.Equal(new[] { "Hay que seleccionar si se requiere hacer la media de fechas" }, datos_csv(reco, csv, f =>
            {
                Modal.Find<Button>(f, "button_abrir").PerformClick();
                Modal.Find<Button>(f, "btn_acept").PerformClick();
                f.Close();
            }));
            Assert.Null(reco.reco.id);
            Assert.Null(reco.reco.cargas);
            datos_csv(reco, csv, f =>
            {
                Modal.Find<Button>(f, "button_abrir").PerformClick();
                Modal.Find<ComboBox>(f, "comboBox_media").SelectedIndex = 0;
                Modal.Find<Button>(f, "btn_acept").PerformClick();
            });
            Assert.Equal(new[] { 7, 3 }, reco.reco.id);
            Assert.Equal(new[] { 80.0, 100.0 }, reco.reco.cargas);

            // Sin fracción no se exporta
            Assert.Equal(new[] { "Error al configurar consulta" }, pulsa(reco, "button_secto"));

            // Resto: 12 m3 por la densidad en camión, menos 1000 kg
            Modal.Find<ComboBox>(reco, "comboBox_frac").SelectedIndex = 1;
            Assert.Equal(12 * RecogidaDef.dens_frac_cami[1] - 1000, reco.reco.carg_max_vehic);
            capac.SelectedIndex = 5;
            Assert.Equal(17 * RecogidaDef.dens_frac_cami[1], reco.reco.carg_max_vehic);

            Assert.Empty(pulsa(reco, "button_secto"));
            Assert.Equal(1, FunGDB.cuenta_filas_ftclass(OliviaGlob.Paths.PathData, "ID = 7 AND CARGA = 80"));
            Assert.True(Modal.Find<Button>(reco, "button_planif").Enabled);
            // Sin abrir "Campos": campos y kg por campo de cfg.ini, tiempos de [Recogida], densidad del contenedor
            foreach (string p in new[] { "/campo_capaci:CAPACIDAD ", "/campo_kgrecog:KG_REC ", "/campo_uds:UDS ",
                "/recogida_kg:0 ", "/densidad:200 ", "/t_conv:30 ", "/t_descarg:40 ", "/t_sallleg:15 " })
                Assert.Contains(p, cfg);

            // Campos: contenedores llenos al aceptar RecoCampos
            Modal.Run(() => Modal.Find<Button>(reco, "button_campos").PerformClick(), f =>
            {
                ((RecoCampos)f).props.kgrec_lleno = true;
                Modal.Find<Button>(f, "btn_acept").PerformClick();
                return true;
            });
            Assert.Equal(-1, reco.reco.rec_kgrec_cont);

            // Media del 2 al 3 de enero: solo el último grupo del 7 tiene filas en el rango
            datos_csv(reco, csv, f =>
            {
                Modal.Find<Button>(f, "button_abrir").PerformClick();
                Modal.Find<ComboBox>(f, "comboBox_media").SelectedIndex = 1;
                Modal.Find<DateTimePicker>(f, "dateTimePicker_ini").Value = new System.DateTime(2026, 1, 2);
                Modal.Find<DateTimePicker>(f, "dateTimePicker_fin").Value = new System.DateTime(2026, 1, 3);
                Modal.Find<Button>(f, "btn_acept").PerformClick();
            });
            File.Delete(csv);
            Assert.Equal(new[] { 7 }, reco.reco.id);
            Assert.Equal(new[] { 50.0 }, reco.reco.cargas);

            // Una fecha guardada mal formada: la ventana avisa, ofrece la media y se cierra sin fallo
            string fechai = RecogidaDef.campos.cons_fechai_csv;
            RecogidaDef.campos.cons_fechai_csv = "";
            int opciones = 0;
            var msgs = datos_csv(reco, csv, f =>
            {
                opciones = Modal.Find<ComboBox>(f, "comboBox_media").Items.Count;
                f.Close();
            });
            RecogidaDef.campos.cons_fechai_csv = fechai;
            Assert.Equal(new[] { "Error al iniciar la ventana de campos de CSV" }, msgs);
            Assert.Equal(2, opciones);
            Assert.Null(reco.reco.id);

            cierra(reco);
        }
    }
}
