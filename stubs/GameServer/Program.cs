// Stand-in for the game's web backend: starts the server on the port and with the signing key of the game's
// settings (ProductConfig.xml, copied from src/Resources/) and serves until the program is stopped (Ctrl+C).
using System;
using System.IO;
using System.Threading;
using System.Xml.Linq;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            XElement config = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "ProductConfig.xml")).Root;
            int port = new Uri((string)config.Element("GlobalLeaderboard")).Port;
            using (Server server = new Server((string)config.Element("WebServiceSecret")))
            {
                server.Start(port);
                Console.WriteLine("Game server listening on http://127.0.0.1:" + port + "/ (Ctrl+C stops it)");
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
        }
    }
}
