// Stand-in for the web hosts the program reaches (the comet data server and the sky image
// service): an HTTP proxy on 127.0.0.1 that answers from what it holds and contacts no other host.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIn
{
    public class WebServer
    {
        private readonly TcpListener listener;

        public WebServer(int port) => listener = new TcpListener(IPAddress.Loopback, port);

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Start()
        {
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Stop();

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => Handle(client));
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private static void Handle(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                string target = requestLine.Length > 1 ? requestLine[1] : "";
                string path = target.Split('?')[0];

                string status = "200 OK", type;
                byte[] body;
                if (path.EndsWith("/objects/suisei.csv"))
                {
                    type = "text/csv";
                    body = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "comets.csv"));
                }
                else if (target.Contains("Return=GIF"))
                {
                    type = "image/gif";
                    body = MakeGif();
                }
                else
                {
                    status = "404 Not Found";
                    type = "text/plain";
                    body = Encoding.ASCII.GetBytes("Not found\n");
                }

                string head = "HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                byte[] headBytes = Encoding.ASCII.GetBytes(head);
                stream.Write(headBytes, 0, headBytes.Length);
                stream.Write(body, 0, body.Length);
            }
        }

        private static byte[] MakeGif()
        {
            // Any request whose target holds Return=GIF gets this same blank dark gray 240 by 240
            // picture, whatever field or size its query asks for, where the real sky image service
            // returns an image of the requested part of the sky.
            using (Bitmap bmp = new Bitmap(240, 240))
            using (MemoryStream ms = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(Color.FromArgb(40, 40, 40));
                bmp.Save(ms, ImageFormat.Gif);
                return ms.ToArray();
            }
        }

        public static void Main(string[] args)
        {
            WebServer server = new WebServer(args.Length > 0 ? int.Parse(args[0]) : 0);
            server.Start();
            Console.WriteLine(server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
