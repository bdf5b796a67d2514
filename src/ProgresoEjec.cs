/*
 * Shows a non-modal progress dialog while a worker thread talks to an external process over a text
 * socket. start shows the form and runs run on a new thread. run sends the configuration string,
 * then polls with PROGRESO and TAREA about once a second, and actualiza pushes each resulting
 * TiposActu status to the controls through BeginInvoke. The Cancel button, FormClosing and the
 * worker coordinate through cancela, cancela_permu, cancela_fin and m_out: a click makes the
 * worker send CANCELA and then either resume polling or close the form. The second close joins the
 * thread and ends the geofoto process, and FormClosed reports the last end status to OliviaGlob.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace OliviaAddIn
{
    public partial class ProgresoEjec : Form
    {
        /// <summary>
        /// Created in start and used only from the worker thread; every socket helper reconnects
        /// through it when conectado is false.
        /// </summary>
        SisNetBase.Modulos.Cigt_str_socket soc = null;
        private Thread m_thread;
        /// <summary>
        /// Cross-thread cancel request: cancela_thr sets it to 1 from the UI thread, and run resets
        /// it to 0 after a permutation stop; both writes go through Interlocked.Exchange.
        /// </summary>
        private int m_out;
        private int m_miliseconds;
        /// <summary>
        /// Minimum milliseconds between progress polls; with the 200 ms loop sleep, PROGRESO goes
        /// out about every fifth pass.
        /// </summary>
        private int m_tm_progr;
        /// <summary>
        /// Last status from pide_progr, stored as int; FormClosed reads it to pick the global end
        /// state.
        /// </summary>
        private int modo_fin = 0;
        /// <summary>
        /// Set by the Cancel button so FormClosing can tell a user cancel from any other close
        /// request.
        /// </summary>
        private bool cancela = false;
        /// <summary>
        /// Set once a full cancel has been sent; the next close, queued by cierra from the worker,
        /// is then allowed through.
        /// </summary>
        private bool cancela_fin = false;
        private bool conectado  = false;
        /// <summary>
        /// True only while the latest status is ActuPermu, because actualiza clears it on every
        /// call; the button toggles cancela_permu only then.
        /// </summary>
        private bool permu = false;
        /// <summary>
        /// When true, the worker sends CANCELA but keeps polling instead of leaving its loop.
        /// </summary>
        private bool cancela_permu = false;

        /// <summary>
        /// Last percentage parsed from a PROGRESO reply, kept only when it is in the range 0 to
        /// 100.
        /// </summary>
        int progr = 0;
        string args = "";
        string str_cfg = "";
        string tarea = "";
        public string err_str = "";

        /// <summary>
        /// Right and bottom margins between the Cancel button and the client area; the Resize
        /// handler uses them to keep the button anchored.
        /// </summary>
        double x;
        double y;

        /// <summary>
        /// Order matters: run and pon_barstate treat values above ActuFinOk (ActuSect, ActuPlan,
        /// ActuFinNOk) as finished stages.
        /// </summary>
        private enum TiposActu
        {
            ActuMal = 0,
            ActuNoActu,
            ActuBien,
            ActuPermu,
            ActuFinOk,
            ActuSect,
            ActuPlan,
            ActuFinNOk,
            ActuN
        };
        /// <summary>
        /// Any exception during setup only shows a message box; the form object is still returned.
        /// </summary>
        public ProgresoEjec()
        {
            err_str = "";
            try
            {
                InitializeComponent();

                progressBar_ejec.Step = 5;
                progressBar_ejec.Maximum = 100;

                // Calcula distancias del boton cancelar a la forma
                Rectangle a = this.ClientRectangle;
                Rectangle c = button_canc.ClientRectangle;

                a = this.RectangleToScreen(a);
                c = button_canc.RectangleToScreen(c);

                // Both rectangles are in screen coordinates, so the offset cancels out. With the
                // designer sizes, client 405x226 and a button at 300,191 of size 93x23, x = 405 -
                // 393 = 12 and y = 226 - 214 = 12.
                x = (a.X + a.Width) - (c.X + c.Width);
                y = (a.Y + a.Height) - (c.Y + c.Height);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error al iniciar el progreso de ejecucución.", "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        ~ProgresoEjec()
        {
        }

        /// <summary>
        /// Shows the form before the worker starts, so pon_* calls from the worker find
        /// InvokeRequired true and marshal to the UI thread.
        /// </summary>
        public void start(string cfg)
        {
            soc = new SisNetBase.Modulos.Cigt_str_socket();

            str_cfg = cfg;

            Show();

            m_out = 0;
            m_miliseconds = 200;
            m_tm_progr = 1000;

            m_thread = new Thread(run);

            m_thread.Name = "ProgresoEjec";
            m_thread.Start();
        }
        /// <summary>
        /// Worker loop. Each pass sleeps 200 ms, sends the configuration until it is accepted, then
        /// either handles a pending cancel or polls for progress. It ends only after a cancel that
        /// is not a permutation stop.
        /// </summary>
        private void run()
        {
            // Envía configuración a Geofoto
            int intentos = 0;
            int maxintentos = 10;
            bool out_del_do = false;
            bool envia_cfg_ok = true;
            bool fin_proces = false;
            int antes_tick;

            antes_tick = 0;
            try
            {
                do
                {
                    Thread.Sleep(m_miliseconds);

                    if (envia_cfg_ok)
                    {
                        Thread.Sleep(500);
                        // Each configuration attempt adds 500 ms, so a pass takes about 700 ms
                        // plus connection time. Once intentos reaches 10, every further failure
                        // reports the error again, and retries continue.
                        if (!envia_cfg())
                        {
                            // Si no se puede conectar con GeoFoto
                            // hace un número de intentos y luego muestra el error
                            if (intentos >= maxintentos)
                            {
                                err_str = "Error en la comunicación con Geofoto";
                                actualiza(TiposActu.ActuMal);
                            }
                            else ++intentos;
                        }
                        else envia_cfg_ok = false;
                    }

                    // Petición de cancelar desde Olivia
                    if (m_out.Equals(1))
                    {
                        // The CANCELA reply is ignored; the loop reacts only to cancela_permu.
                        envia_cancel();
                        // Si no cancela un algoritmo de permutaciones
                        // Sale del do...while
                        if (!cancela_permu) out_del_do = true;
                        // Si cancela el algoritmo permutaciones desde Olivia
                        // Vuelve a preguntar por el progreso, para cuando terminen las permutaciones
                        else
                        {
                            // Clearing the request lets polling continue, so the process can
                            // report when the permutations have stopped.
                            Interlocked.Exchange(ref m_out, 0);
                            cancela_permu = false;
                        }
                    }
                    else
                    {
                        // Pregunta por el progreso en determinados intervalos, que no sean muy seguidos ni muy espaciados
                        if (!envia_cfg_ok && System.Environment.TickCount - antes_tick >= m_tm_progr && !fin_proces)
                        {
                            // Polling stops after a finished stage, but the loop keeps running so
                            // that a later Cancel/Finalizar click can still close the form.
                            TiposActu actu = pide_progr();

                            // Si se ha finalizado deja de preguntar por el progreso
                            if (actu > TiposActu.ActuFinOk) fin_proces = true;
                            actualiza(actu);
                            // Timestamp taken after the round trip, so the 1000 ms gap counts from
                            // the end of the last poll.
                            antes_tick = System.Environment.TickCount;
                        }
                    }
                }
                while (out_del_do == false);
                // Queues Close on the UI thread. FormClosing then sees cancela_fin set and joins
                // this thread, which by then has left its loop.
                cierra();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error durante el proceso.", "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Called from FormClosing on the UI thread; the worker picks up the flag on its next pass.
        /// </summary>
        public void cancela_thr()
        {
            Interlocked.Exchange(ref m_out, 1);
        }
        private void cierra()
        {
            MethodInvoker inv = delegate
            {
                this.Close();
            };

            if (this.InvokeRequired) this.BeginInvoke(inv);
        }
        /// <summary>
        /// Blocks the calling thread until run returns; a null thread means it was already joined.
        /// </summary>
        private void fin_thr()
        {
            if (m_thread == null) return;
            m_thread.Join();
            m_thread = null;
        }

        //*** Funciones Socket   
        // Envía la configuración
        public bool envia_cfg()
        {
            // Connects lazily and sends the configuration. It succeeds only on the exact reply
            // CONFIG_OK. A failed send clears conectado so the next attempt reconnects. An empty
            // configuration returns false after connecting, so run keeps retrying.
            try
            {
                // Crea el socket y conecta si no lo estaba ya conectado
                if (!conectado)
                {
                    if (!soc.conecta(OliviaGlob.ip, OliviaGlob.puerto))
                    {
                        conectado = false;
                        return false;
                    }
                    conectado = true;
                }
                if (str_cfg == null || str_cfg.Length == 0) return false;
                if (!soc.envia(str_cfg))
                {
                    conectado = false;
                    return false;
                }
                string respuesta = soc.recibe();
                if (respuesta.Length == 0 || respuesta != "CONFIG_OK") return false;
                return true;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Sends SECTORES and leaves the raw reply in args; it reports only whether a non-empty
        /// reply arrived.
        /// </summary>
        private bool pide_sect()
        {
            try
            {
                // Crea el socket y conecta si no lo estaba ya conectado
                if (!conectado)
                {
                    if (!soc.conecta(OliviaGlob.ip, OliviaGlob.puerto))
                    {
                        conectado = false;
                        return false;
                    }
                    conectado = true;
                }
                if (!soc.envia("SECTORES"))
                {
                    conectado = false;
                    return false;
                }
                args = soc.recibe();
                if (args.Length == 0) return false;
                return true;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }

        // Envía secuencialmente las instrucciones PROGRESO y TAREA, y espera la respuesta
        private TiposActu pide_progr()
        {
            // Two exchanges per poll: PROGRESO returns a percentage, then TAREA returns a status
            // text whose prefix selects the TiposActu value. Connection and send failures set
            // err_str and return ActuMal. Unusable percentages return ActuNoActu, which actualiza
            // ignores.
            try
            {
                // Crea el socket y conecta si no lo estaba ya conectado
                if (!conectado)
                {
                    if (!soc.conecta(OliviaGlob.ip, OliviaGlob.puerto))
                    {
                        conectado = false;
                        err_str = "Error en la comunicación con Geofoto";
                        return TiposActu.ActuMal;
                    }
                    conectado = true;
                }
                if (!soc.envia("PROGRESO"))
                {
                    conectado = false;
                    err_str = "Error en la comunicación con Geofoto";
                    return TiposActu.ActuMal;
                }
                args = soc.recibe();
                if (args.Length == 0) return TiposActu.ActuNoActu;
                try
                {
                    // A non-numeric reply throws inside Convert.ToInt32 and, like a value such as
                    // 150 or -1, yields ActuNoActu without touching progr.
                    progr = Convert.ToInt32(args);
                    if (progr < 0 || progr > 100)
                    {
                        // No se ha actualizado ningún valor
                        return TiposActu.ActuNoActu;
                    }
                }
                catch
                {
                    return TiposActu.ActuNoActu;
                }

                if (!soc.envia("TAREA"))
                {
                    err_str = "Error en la comunicación con Geofoto";
                    return TiposActu.ActuMal;
                }
                args = soc.recibe();
                if (args.Length == 0)
                {
                    err_str = "Error recibe tarea mal";
                    return TiposActu.ActuMal;
                }
                // A reply of exactly "0" is treated as a preliminary answer, and the following
                // message is read as the task text.
                if (args == "0")
                    args = soc.recibe();
                // No se ha actualizado ningún valor
                if (args.Length == 0)
                {
                    err_str = "Error recibe tarea mal";
                    return TiposActu.ActuMal;
                }

                // Secuencia SECTORES_FIN/PLANIF_FIN TAREA/TAREA_FIN_OK/TAREA_FIN_NOK
                int pos_ini = 0;
                TiposActu fin = TiposActu.ActuBien;

                // FIN_OK is tested before FIN_NOK, but "FIN_NOK" does not start with "FIN_OK", so
                // each prefix matches only its own reply. Any other text is ActuBien, or ActuPermu
                // if it contains "permutaciones".
                if (args.StartsWith("SECTORES_FIN"))
                {
                    pos_ini = "SECTORES_FIN".Length;
                    fin = TiposActu.ActuSect;
                }
                else if (args.StartsWith("PLANIF_FIN"))
                {
                    pos_ini = "PLANIF_FIN".Length;
                    fin = TiposActu.ActuPlan;
                }

                else if (args.StartsWith("FIN_OK"))
                {
                    pos_ini = "FIN_OK".Length;
                    fin = TiposActu.ActuFinOk;
                }

                else if (args.StartsWith("FIN_NOK"))
                {
                    pos_ini = "FIN_NOK".Length;
                    fin = TiposActu.ActuFinNOk;
                }
                else if (args.Contains("permutaciones"))
                {
                    fin = TiposActu.ActuPermu;
                }
                // The prefix is removed from the shown text: a reply "PLANIF_FIN3 rutas" gives fin
                // = ActuPlan and tarea = "3 rutas", while texts without a known prefix are kept
                // whole.
                modo_fin = (int)fin;
                tarea = args.Substring(pos_ini);

                return fin;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error al preguntar por el progreso.", "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return TiposActu.ActuMal;
            }
        }

        private bool envia_cancel()
        {
            try
            {
                // Sends nothing if the socket was never connected; the result is true only on the
                // exact reply CANCELA_OK.
                if (!conectado) return false;
                if (!soc.envia("CANCELA")) return false;
                args = soc.recibe();
                if (args.Length == 0) return false;
                if (args != "CANCELA_OK") return false;
                return true;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error al cancelar el progreso.", "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        // Actualiza el progreso en el dialogo con formato
        private void actualiza(TiposActu actu)
        {
            // Maps a status to the bar value, label text, bar style and button state. ActuNoActu
            // and ActuN fall to the default branch and leave the dialog unchanged.
            try
            {
                permu = false;
                switch (actu)
                {
                    case TiposActu.ActuBien:
                        pon_progr(progr);
                        pon_texto(tarea);
                        break;
                    case TiposActu.ActuMal:
                        if (err_str.Length > 0)
                        {
                            // The error text is shown once and cleared, so a later ActuMal without
                            // a new error shows the task text instead.
                            pon_texto(err_str);
                            err_str = "";
                        }
                        else pon_texto(tarea);
                        break;
                    case TiposActu.ActuFinOk:
                        pon_progr(100);
                        pon_texto("Finalizado proceso con éxito");
                        break;
                    case TiposActu.ActuFinNOk:
                        pon_progr(100);
                        err_str = "Finalizado proceso con fallos\n" + tarea;
                        pon_texto(err_str);
                        break;
                    case TiposActu.ActuSect:
                        pon_progr(100);
                        pon_texto("Finalizada sectorización\n" + tarea);
                        break;
                    case TiposActu.ActuPlan:
                        pon_progr(100);
                        pon_texto("Finalizada planificación\n" + tarea);
                        break;
                    case TiposActu.ActuPermu:
                        permu = true;
                        pon_texto(tarea);
                        pon_estilo(ProgressBarStyle.Marquee);
                        break;
                    default:
                        return;
                }
                // Permutations keep the Marquee style set above; every other handled status
                // switches the bar back to Continuous so the value shows.
                if (actu != TiposActu.ActuPermu)
                pon_estilo(ProgressBarStyle.Continuous);
                pon_barstate(actu);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error al actualizar el progreso.", "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Each pon_* helper queues its change with BeginInvoke only when InvokeRequired is true,
        /// which holds on the worker thread.
        /// </summary>
        private void pon_texto(string txt)
        {
            MethodInvoker inv = delegate
            {
                label_progr.Text = txt;
            };

            if (this.InvokeRequired) this.BeginInvoke(inv);
        }
        private void pon_estilo(ProgressBarStyle style)
        {
            MethodInvoker inv = delegate
            {
                progressBar_ejec.Style = style;
            };

            if (this.InvokeRequired) this.BeginInvoke(inv);

        }

        private void pon_barstate(TiposActu actu)
        {
            MethodInvoker inv = delegate
            {
                // Passes 2 for ActuMal and ActuFinNOk and 1 otherwise to
                // OliviaGlob.ProgressBarSetState.
                int col = 1;
                if (actu == TiposActu.ActuMal || actu == TiposActu.ActuFinNOk) col = 2;
                OliviaGlob.ProgressBarSetState(progressBar_ejec, col);
                // After a finished stage the button reads Finalizar; a click then goes through the
                // same cancel path, which ends the worker loop.
                if (actu > TiposActu.ActuFinOk)
                {
                    button_canc.Text = "Finalizar";
                }
                if (actu == TiposActu.ActuPermu && cancela == false) button_canc.Text = "Parar permu.";                
            };

            if (this.InvokeRequired) this.BeginInvoke(inv);
        }
        private void pon_progr(int pro)
        {
            MethodInvoker inv = delegate
            {
                progressBar_ejec.Value = pro;
            };

            if (this.InvokeRequired) this.BeginInvoke(inv);
        }

        /// <summary>
        /// Polls for a process named geofoto every 50 ms. With espera_start true it waits for one
        /// to appear, otherwise for it to disappear, and it returns the first match if one is
        /// running when the wait ends.
        /// </summary>
        public Process esta_geofoto(int t_max, bool espera_start)
        {
            bool isrunning = !espera_start; // Intentamos esperar a que nazca si no existe
            int cuenta = 0;
            int maxcuenta;
            int t_mili = 50;
            if (t_max <= 0) t_max = 1;

            // A t_max of 2 seconds gives 2 * 1000 / 50 = 40 passes; values of zero or less are
            // raised to 1 second, giving 20.
            maxcuenta = t_max * 1000 / t_mili; // Obtenemos cuantas pasadas hará el bucle ( tiempo / milisegundos)

            Process[] pArr = new Process[0]; // Creamos el objeto Proceso

            while (((espera_start && !isrunning) || (!espera_start && isrunning)) && cuenta < maxcuenta)
            {
                try
                {
                    pArr = Process.GetProcessesByName("geofoto");
                    if (pArr.Length == 0) isrunning = false;
                    else isrunning = true;
                }
                catch (InvalidOperationException)
                {
                    isrunning = false;
                }
                if (((espera_start && !isrunning) || (!espera_start && isrunning)))
                {
                    ++cuenta;
                    System.Threading.Thread.Sleep(t_mili);
                }
            }
            if (isrunning) return pArr[0];
            return null;
        }
        /// <summary>
        /// Waits up to 2 seconds for the process to exit, then kills it and waits up to 1 more
        /// second. It returns true when no process is left.
        /// </summary>
        private bool espera_geofoto()
        {
            bool isrunning = true;
            Process p = esta_geofoto(2, false);
            isrunning = (p != null);
            if (isrunning)
            {
                try
                {
                    p.Kill();
                    if (p.WaitForExit(1000)) isrunning = false;
                }
                // Se supone que ya se ha cerrado
                catch (System.Exception ex)
                {
                    // An exception from Kill or WaitForExit is counted as the process being gone.
                    isrunning = false;
                }
            }
            return !isrunning;
        }

        /// <summary>
        /// Close state machine. The first Cancel click is refused and turned into a cancel request.
        /// For a full cancel the next close, coming from the worker, is accepted after joining the
        /// thread and ending the process. Any close not started by the button or the worker is
        /// refused.
        /// </summary>
        private void ProgresoEjec_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cierre normal
            if (cancela_fin)
            {
                fin_thr();
                if (!espera_geofoto())
                {
                    MessageBox.Show("No se ha podido cerrar GeoFoto", "Olivia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                e.Cancel = false;
                Hide();
            }
            // Pulsado sobre Cancelar
            else if (cancela)
            {
                cancela_thr();
                e.Cancel = true;
                // A permutation stop leaves the dialog running, so the button goes back to plain
                // cancel.
                if (cancela_permu) button_canc.Text = "Cancelar";
                else
                {
                    button_canc.Enabled = false;
                    // Disables the button so a second click cannot send another cancel before the
                    // worker closes the form.
                    cancela_fin = true;
                    // Fin por cancelar en ventana progeso
                    err_str = "Se ha cancelado la ejecución";
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void button_canc_Click(object sender, EventArgs e)
        {
            cancela = true;
            // While permutations run, each click flips between stopping the permutations and not;
            // otherwise the flag stays as it is.
            if (permu) cancela_permu = !cancela_permu;
            Close();
        }

        /// <summary>
        /// Only ActuSect and ActuPlan as the last status map to a successful global state; every
        /// other value, including a never-polled 0, reports FinNOk.
        /// </summary>
        private void ProgresoEjec_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Conserva el estado para las sectorizaciones y las planificaciones
            if (modo_fin == (int)TiposActu.ActuSect) OliviaGlob.fin_proceso(TiposEstado.FinOkSecto);
            else if (modo_fin == (int)TiposActu.ActuPlan) OliviaGlob.fin_proceso(TiposEstado.FinOkPlanif);
            else OliviaGlob.fin_proceso(TiposEstado.FinNOk);
        }

        private void ProgresoEjec_Resize(object sender, EventArgs e)
        {
            // Mantener la distancia del boton cancelar a la forma
            Rectangle a = this.ClientRectangle;
            Rectangle c = button_canc.ClientRectangle;

            a = this.RectangleToScreen(a);
            c = button_canc.RectangleToScreen(c);
           
            // Places the button so that the margins measured in the constructor stay fixed. For a
            // client width of 500, X = 500 - 12 - 93 = 395 relative to the client area.
            c.X = a.X + a.Width - (int)x - c.Width;
            c.Y = a.Y + a.Height - (int)y - c.Height;
            Point p = new Point();
            p.X = c.X - a.X;
            p.Y = c.Y - a.Y;

            c.Location = p;
            button_canc.Location = p;
           
        }


    }
}
