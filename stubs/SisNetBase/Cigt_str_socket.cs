// Replacement of the maker's library igt_base.dll: the text socket the add-in talks to the engine
// with. Each message is a 4-byte big-endian length followed by that many UTF-8 bytes.
using System;
using System.Net.Sockets;
using System.Text;

namespace SisNetBase.Modulos
{
    public class Cigt_str_socket
    {
        private TcpClient cli = null;
        private NetworkStream str = null;
        /// <summary>
        /// Milliseconds to wait for a connection or a reply.
        /// </summary>
        private const int t_espera = 10000;

        public bool conecta(string ip, int puerto)
        {
            try
            {
                if (cli != null) cli.Close();
                cli = new TcpClient();
                if (!cli.ConnectAsync(ip, puerto).Wait(t_espera)) return false;
                cli.ReceiveTimeout = t_espera;
                cli.SendTimeout = t_espera;
                str = cli.GetStream();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool envia(string txt)
        {
            try
            {
                byte[] datos = Encoding.UTF8.GetBytes(txt);
                int n = datos.Length;
                byte[] lon = { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n };
                str.Write(lon, 0, 4);
                str.Write(datos, 0, n);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the next message, or "" when the connection fails or no reply comes in time.
        /// </summary>
        public string recibe()
        {
            try
            {
                byte[] lon = lee(4);
                if (lon == null) return "";
                int n = (lon[0] << 24) | (lon[1] << 16) | (lon[2] << 8) | lon[3];
                byte[] datos = lee(n);
                if (datos == null) return "";
                return Encoding.UTF8.GetString(datos);
            }
            catch (Exception)
            {
                return "";
            }
        }

        private byte[] lee(int n)
        {
            byte[] buf = new byte[n];
            int leidos = 0;
            while (leidos < n)
            {
                int r = str.Read(buf, leidos, n - leidos);
                if (r <= 0) return null;
                leidos += r;
            }
            return buf;
        }
    }
}
