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
    /// Configuration.serverUrl at it.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        Process _server;
        public string Url;

        public ServerFixture()
        {
            int port = freePort();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DorbeVoServer.exe");
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + port);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            _server = Process.Start(psi);
            _server.StandardOutput.ReadLine();   // "listening on ..."
            Url = "http://127.0.0.1:" + port + "/";
            Configuration.serverUrl = Url;
        }

        /// <summary>An address on 127.0.0.1 where nothing listens: a server that can't be reached.</summary>
        public static string ClosedUrl()
        {
            return "http://127.0.0.1:" + freePort() + "/";
        }

        static int freePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Registers a new user and logs in as FrmLogin does, setting Program.currentUser and key.</summary>
        public static obbeRa.User LoginNewUser(string prefix)
        {
            obbeRa.User u = new obbeRa.User();
            u.name = prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
            u.passwd = "secret";
            Program.getProxy().register(u);
            Program.key = DateTime.Now.ToFileTime().ToString() + u.name;
            Program.currentUser = Program.getProxy().login(u.name, u.passwd, Configuration.getClientVersion(), Configuration.getServerVersion(), Program.key);
            return Program.currentUser;
        }

        /// <summary>Runs the window messages until done() holds, or the time is up.</summary>
        public static void PumpUntil(Func<bool> done, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>A private member (control, field) of a window, read by name.</summary>
        public static T Field<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(obj);
        }

        public void Dispose()
        {
            try { _server.Kill(); } catch (Exception) { }
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture> { }
}
