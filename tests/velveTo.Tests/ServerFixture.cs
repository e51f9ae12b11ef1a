using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using velveTo.Public;
using Xunit;

namespace velveTo.Tests
{
    /// <summary>
    /// Starts the server replacement (stubs/DorbeVoServer) on a free port of 127.0.0.1 and points
    /// Configuration.serverUrl at it before the program's proxy is first made.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        Process _server;
        public string Url;

        public ServerFixture()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DorbeVoServer.exe");
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + port);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            _server = Process.Start(psi);
            _server.StandardOutput.ReadLine();   // "listening on ..."
            Url = "http://127.0.0.1:" + port + "/";
            Configuration.serverUrl = Url;
        }

        public void Dispose()
        {
            try { _server.Kill(); } catch (Exception) { }
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture> { }
}
