/*
 * Dialog that reads fill percentages per identifier from a semicolon-separated CSV and stores them
 * in the Recogida object passed in. Field names and the start and end dates come from
 * RecogidaDef.campos through reinicia, which turns the stored date strings into DateTime values.
 * The controls stay disabled until a CSV is opened. Accepting writes the edited names and dates
 * back to RecogidaDef.campos and reco, parses the file, and fills reco.id and reco.cargas with
 * either the rows of one exact date or averages over a date range. Closing without a successful
 * accept clears those reco members.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace OliviaAddIn
{
    public partial class DatosCsv : Form
    {
        /// <summary>
        /// Receives the chosen names, the formatted dates and the id and load lists; cleared on
        /// close unless acept is set.
        /// </summary>
        private Recogida reco = null;

        /// <summary>
        /// Index 1 means averaging over a date range with the end picker enabled; index 0 means
        /// matching the single start date.
        /// </summary>
        private string[] combo = new string[] {"No", "Si" };

        /// <summary>
        /// Set only at the end of a complete btn_acept_Click; DatosCsv_FormClosed clears reco while
        /// it is still false.
        /// </summary>
        public bool acept = false;

        private string id;
        private string lleno;
        private string csv;
        private string fecha;
        private string aux;
        private string auxi;
        private DateTime f_ini;
        private DateTime f_fin;
        /// <summary>
        /// Static, so the last row date parsed in averaging mode is shared by every instance.
        /// </summary>
        public static DateTime fe;
        private int y;
        private int mo;
        private int d;
        private int h;
        private int mi;
        private int ind;

        public DatosCsv(Recogida reco)
        {
            try
            {
                // reco is assigned and the combo filled before reinicia; a malformed stored date
                // throws there and leaves the form with the error message shown.
                InitializeComponent();
                this.reco = reco;

                //añado combobox
                this.comboBox_media.Items.AddRange(combo);

                //Obtengo los datos del registro
                reinicia();

                // Everything but the open button stays disabled until button_abrir_Click enables
                // it after a file is chosen.
                this.dateTimePicker_fin.Enabled = false;

                this.textBox_id.Enabled = false;
                this.textBox_fecha.Enabled = false;
                this.textBox_llen.Enabled = false;
                this.comboBox_media.Enabled = false;
                this.dateTimePicker_ini.Enabled = false;
                this.dateTimePicker_fin.Enabled = false;
                this.button_reset.Enabled = false;
                this.btn_acept.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al iniciar la ventana de campos de CSV", "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reinicia los campos con el contenido del registro
        /// </summary>
        private void reinicia()
        {
            //Obtengo los datos del registro
            id = RecogidaDef.campos.cons_id_csv;
            lleno = RecogidaDef.campos.cons_llen_csv;
            fecha = RecogidaDef.campos.cons_fecha_csv;

            //Fecha Inicial
            ind = RecogidaDef.campos.cons_fechai_csv.IndexOf("/");
            // Each stored date text is cut field by field: day before the first '/', month before
            // the next '/', year before the first space, hour before ':', and minute after it.
            // Text missing any of these separators makes Substring throw, and the callers catch
            // that.
            auxi = RecogidaDef.campos.cons_fechai_csv.Substring(0,ind);
            d = Convert.ToInt32(auxi);

            aux = RecogidaDef.campos.cons_fechai_csv.Substring(ind + 1);
            ind = aux.IndexOf("/");
            auxi = aux.Substring(0, ind);
            mo = Convert.ToInt32(auxi);

            aux = aux.Substring(ind + 1);
            ind = aux.IndexOf(" ");
            auxi = aux.Substring(0, ind);
            y = Convert.ToInt32(auxi);

            aux = aux.Substring(ind + 1);
            ind = aux.IndexOf(":");
            auxi = aux.Substring(0, ind);
            h = Convert.ToInt32(auxi);
            aux = aux.Substring(ind + 1);
            mi = Convert.ToInt32(aux);

            // new DateTime throws on an impossible combination such as month 13, so invalid stored
            // values stop here.
            RecogidaDef.campos.fechai_csv = new DateTime(y, mo, d, h, mi, 0);

            f_ini = RecogidaDef.campos.fechai_csv;

            //Fecha Final
            ind = RecogidaDef.campos.cons_fechaf_csv.IndexOf("/");
            auxi = RecogidaDef.campos.cons_fechaf_csv.Substring(0, ind);
            d = Convert.ToInt32(auxi);

            aux = RecogidaDef.campos.cons_fechaf_csv.Substring(ind + 1);
            ind = aux.IndexOf("/");
            auxi = aux.Substring(0, ind);
            mo = Convert.ToInt32(auxi);

            aux = aux.Substring(ind + 1);
            ind = aux.IndexOf(" ");
            auxi = aux.Substring(0, ind);
            y = Convert.ToInt32(auxi);

            // The end text is stored with two spaces before the time, so after the first space the
            // hour text starts with a space, which Convert.ToInt32 accepts.
            aux = aux.Substring(ind + 1);
            ind = aux.IndexOf(":");
            auxi = aux.Substring(0, ind);
            h = Convert.ToInt32(auxi);
            aux = aux.Substring(ind + 1);
            mi = Convert.ToInt32(aux);

            RecogidaDef.campos.fechaf_csv = new DateTime(y, mo, d, h, mi, 0);

            f_fin = RecogidaDef.campos.fechaf_csv;

            //Aplico los valores al formulario
            this.textBox_id.Text = id;
            this.textBox_fecha.Text = fecha;
            this.textBox_llen.Text = lleno;
            this.dateTimePicker_ini.Value = f_ini;
            this.dateTimePicker_ini.MinDate = DateTimePicker.MinimumDateTime;
            this.dateTimePicker_ini.MaxDate = new DateTime(2050, 1, 1, 0, 0, 0);
            this.dateTimePicker_fin.Value = f_fin;
            this.dateTimePicker_fin.MinDate = DateTimePicker.MinimumDateTime;
            this.dateTimePicker_fin.MaxDate = new DateTime(2050, 1, 1, 0, 0, 0);
        }

        /// <summary>
        /// Abre un CSV y obtiene sus nombres de campo
        /// </summary>
        private void button_abrir_Click(object sender, EventArgs e)
        {
            try
            {
                // The path is only kept in csv here; the file itself is read when the dialog is
                // accepted.
                OpenFileDialog open_file = new OpenFileDialog();
                open_file.Filter = "CSV(*.csv)|*.csv";
                open_file.Title = "Abrir tabla de datos";

                //Si da a aceptar obtenemos los campos del CSV
                if (open_file.ShowDialog() == DialogResult.OK)
                {
                    csv = open_file.FileName;
                    this.textBox_id.Enabled = true;
                    this.textBox_fecha.Enabled = true;
                    this.textBox_llen.Enabled = true;
                    this.comboBox_media.Enabled = true;
                    this.dateTimePicker_ini.Enabled = true;
                    this.button_reset.Enabled = true;
                    this.btn_acept.Enabled = true;

                    this.lbl_csv.Text = Path.GetFileName(open_file.FileName);
                }
                else
                {
                    // Cancelling the file dialog disables the inputs again, including the end
                    // picker, even if a file was chosen earlier; csv keeps that earlier path.
                    this.textBox_id.Enabled = false;
                    this.textBox_fecha.Enabled = false;
                    this.textBox_llen.Enabled = false;
                    this.comboBox_media.Enabled = false;
                    this.dateTimePicker_ini.Enabled = false;
                    this.dateTimePicker_fin.Enabled = false;
                    this.button_reset.Enabled = false;
                    this.btn_acept.Enabled = false;
                    this.lbl_csv.Text = "Seleccionar CSV";
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Error al seleccionar el CSV", "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Obtiene el contenido del CSV en función de los campos seleccionados
        /// </summary>
        private void btn_acept_Click(object sender, EventArgs e)
        {
            // The steps run in order: names and the start date are stored first, then the range is
            // checked, then the whole file is read before any load is computed.
            List<string> campos = new List<string>();
            List<string> fechas = new List<string>();
            List<string> llenos = new List<string>();
            List<string> idis = new List<string>();

            string aux;

            int lineas = 0;
            int llen = 0;

            int ind_m;
            int dia;
            int mes;
            int año;
            int hora;
            int mint;

            int index_id = -1;
            int index_llen = -1;
            int index_fecha = -1;

            double llen_ac = 0;

            try
            {
                // New lists on each attempt, so a retry after an error does not append to loads
                // left by a failed run.
                reco.id = new List<int>();
                reco.cargas = new List<double>();

                //Almaceno todos los valores en la clase
                RecogidaDef.campos.cons_id_csv = this.textBox_id.Text;
                reco.id_csv = RecogidaDef.campos.cons_id_csv;

                RecogidaDef.campos.cons_llen_csv = this.textBox_llen.Text;
                reco.llen_csv = RecogidaDef.campos.cons_llen_csv;

                RecogidaDef.campos.cons_fecha_csv = this.textBox_fecha.Text;
                reco.fecha_csv = RecogidaDef.campos.cons_fecha_csv;

                f_ini = this.dateTimePicker_ini.Value;
                // While the end picker is disabled, f_fin keeps the value set by reinicia or an
                // earlier accept; it is used only in averaging mode.
                if (this.dateTimePicker_fin.Enabled) f_fin = this.dateTimePicker_fin.Value;

                RecogidaDef.campos.fechai_csv = f_ini;

                // In single-date mode the end is a fixed far-off value, so the order check below
                // rejects only a later start. Index -1, when no option was ever picked, stops with
                // a message.
                if (comboBox_media.SelectedIndex == 1) RecogidaDef.campos.fechaf_csv = f_fin;
                else if (comboBox_media.SelectedIndex == 0) RecogidaDef.campos.fechaf_csv = new DateTime(2049, 1, 1, 0, 1, 0);
                else
                {
                    MessageBox.Show("Hay que seleccionar si se requiere hacer la media de fechas", "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if(RecogidaDef.campos.fechai_csv > RecogidaDef.campos.fechaf_csv)
                {
                    MessageBox.Show("La fecha final no puede ser menor que la fecha inicial", "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Single-date matching compares CSV text with this string, so a CSV date must be
                // written exactly in the dd/MM/yyyy H:mm form produced here.
                RecogidaDef.campos.cons_fechai_csv = RecogidaDef.campos.fechai_csv.ToString("dd/MM/yyyy") + " " + RecogidaDef.campos.fechai_csv.ToString("H:mm");
                reco.fechai_csv = RecogidaDef.campos.cons_fechai_csv;

                RecogidaDef.campos.cons_fechaf_csv = RecogidaDef.campos.fechaf_csv.ToString("dd/MM/yyyy") + "  " + RecogidaDef.campos.fechaf_csv.ToString("H:mm");
                reco.fechaf_csv = RecogidaDef.campos.cons_fechaf_csv;

                //Leo el excel
                using (StreamReader reader = new StreamReader(csv, System.Text.Encoding.Default))
                {
                    //Recorro el fitxer csv
                    while (!reader.EndOfStream)
                    {
                        lineas++;
                        //Obtengo los datos del CSV
                        string linea = reader.ReadLine();

                        //Genero el campo en función del separador del CSV
                        string[] listado = linea.Split(';');

                        //Si es la primera línea indico los campos de fechas, id y %llenado
                        if(lineas == 1)
                        {
                            campos.AddRange(listado);

                            //Busco las posiciones de los campos
                            for (int i = 0; i < campos.Count; i++ )
                            {
                                // Names must match exactly, case included. If a name repeats, the
                                // last column wins, and the else-if chain gives each column at
                                // most one role.
                                if (campos[i] == reco.id_csv) index_id = i;
                                else if (campos[i] == reco.fecha_csv) index_fecha = i;
                                else if (campos[i] == reco.llen_csv) index_llen = i;
                            }

                            //Compruebo que existan los campos
                            if (index_id == -1)
                            {
                                MessageBox.Show(String.Format("El nombre del campo {0} para los indetificadores no es correcto",reco.id_csv), "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            if (index_fecha == -1)
                            {
                                MessageBox.Show(String.Format("El nombre del campo {0} para las fechas no es correcto", reco.fecha_csv), "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            if (index_llen == -1)
                            {
                                MessageBox.Show(String.Format("El nombre del campo {0} para los porcentajes de llenado no es correcto", reco.llen_csv), "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        //Si no es linea con encabezados guardo los valores
                        else
                        {
                            // Each line is cut at every ';', quotes included. A data row shorter
                            // than the largest needed index throws IndexOutOfRangeException, which
                            // the outer catch handles.
                            fechas.Add(listado[index_fecha]);
                            llenos.Add(listado[index_llen]);
                            idis.Add(listado[index_id]);
                        }
                    }
                }

                //Si me han indicado fecha final procedo a la media de cargas
                if (this.dateTimePicker_fin.Enabled)
                {
                    // Rows are grouped into runs of equal consecutive ids, so an id split into two
                    // runs gives two entries. With ids 7, 7, 9 and in-range fills 40, empty and
                    // 70, id 7 averages (40 + 100) / 2 = 70 and id 9 gets 70.
                    for (int i = 0; i < fechas.Count; i++)
                    {
                        // Each CSV date is parsed like the stored ones in reinicia, splitting on
                        // '/', '/', ' ' and ':'; seconds are dropped.
                        ind_m = fechas[i].IndexOf("/");
                        dia = Convert.ToInt32(fechas[i].Substring(0, ind_m));
                        aux = fechas[i].Substring(ind_m + 1);
                        ind_m = aux.IndexOf("/");
                        mes = Convert.ToInt32(aux.Substring(0, ind_m));
                        aux = aux.Substring(ind_m + 1);
                        ind_m = aux.IndexOf(" ");
                        año = Convert.ToInt32(aux.Substring(0, ind_m));
                        aux = aux.Substring(ind_m + 1);
                        ind_m = aux.IndexOf(":");
                        hora = Convert.ToInt32(aux.Substring(0, ind_m));
                        mint = Convert.ToInt32(aux.Substring(ind_m + 1));

                        fe = new DateTime(año, mes, dia, hora, mint, 0);

                        //Si la fecha del campo esta en el rango sumo a las auxiliares
                        if (fe >= f_ini && fe <= f_fin)
                        {
                            llen++;
                            // An empty fill counts as 100, and the text is parsed with the
                            // invariant culture, so decimals use a point.
                            if (llenos[i] == "") llenos[i] = "100";
                            llen_ac += Convert.ToDouble(llenos[i],System.Globalization.CultureInfo.InvariantCulture);
                        }

                        //Bolco en al registro
                        if (i == fechas.Count-1 || idis[i] != idis[i+1])
                        {
                            // A group with no dates in range is left out, as in single-date mode.
                            if (llen > 0)
                            {
                                reco.id.Add(Convert.ToInt32(idis[i]));
                                reco.cargas.Add(llen_ac / llen);
                            }
                            // Totals reset at each group end, which is the last row or a row whose
                            // next id differs.
                            llen = 0;
                            llen_ac = 0;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < fechas.Count; i++ )
                    {
                        // Exact text match against the formatted start, so only rows of that very
                        // minute are kept and nothing is averaged. An id with several such rows is
                        // added several times.
                        if (fechas[i] == reco.fechai_csv)
                        {
                            reco.id.Add(Convert.ToInt32(idis[i]));

                            if (llenos[i] == "") llenos[i] = "100";
                            reco.cargas.Add(Convert.ToDouble(llenos[i], System.Globalization.CultureInfo.InvariantCulture));
                        }
                    }
                }

                // Accepted only after a full parse; an early return or an exception leaves the
                // dialog open, and closing it then clears reco.
                acept = true;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al validar los datos introducidos en la ventana", "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// Cada vez que se cambia la opción de fecha final
        /// </summary>
        private void comboBox_media_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only index 1 enables the end picker, and that also switches btn_acept_Click to
            // averaging.
            if (comboBox_media.SelectedIndex == 1)
                this.dateTimePicker_fin.Enabled = true;
            else if (comboBox_media.SelectedIndex == 0)
                this.dateTimePicker_fin.Enabled = false;
            else
                MessageBox.Show("Hay que seleccionar si se requiere hacer la media de fechas", "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Cada vez que se cierra el campo
        /// </summary>
        private void DatosCsv_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Also runs after a successful accept, where acept is true and reco keeps the results.
            if (!acept)
            {
                reco.id_csv = null;
                reco.llen_csv = null;
                reco.fecha_csv = null;
                reco.fechai_csv = null;
                reco.fechaf_csv = null;
                reco.id = null;
                reco.cargas = null;
            }
        }

        /// <summary>
        /// Boton para reset
        /// </summary>
        private void button_reset_Click(object sender, EventArgs e)
        {
            try
            {
                // Reloads the stored values and discards edits; the media choice and the chosen
                // CSV stay as they are.
                reinicia();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al resetear", "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
