// Stand-in for the DorbeVoServicesPortal web service, which is not to be had.
// Usage: mono DorbeVoServer.exe [port] ; serves http://127.0.0.1:<port>/xmportal/DorbeVoServicesPortal.asmx
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace DorbeVoServer
{
    class Program
    {
        // Same value as velveTo.Public.ConstValue.ServicePage_URL.
        const string ServicePage_URL = "xmportal/DorbeVoServicesPortal.asmx";

        static SoapDispatcher _dispatcher;

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
            DorbeVoService service = new DorbeVoService();
            string rssFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "public-rss.xml");
            if (File.Exists(rssFile))
            {
                service.loadPublicRss(rssFile);
            }
            _dispatcher = new SoapDispatcher(service);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("DorbeVoServer listening on http://127.0.0.1:" + port + "/" + ServicePage_URL);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(delegate { handle(ctx); });
            }
        }

        static void handle(HttpListenerContext ctx)
        {
            try
            {
                HttpListenerResponse resp = ctx.Response;
                byte[] data;
                if (!ctx.Request.Url.AbsolutePath.Trim('/').Equals(ServicePage_URL, StringComparison.OrdinalIgnoreCase))
                {
                    resp.StatusCode = 404;
                    data = Encoding.UTF8.GetBytes("Not found");
                    resp.ContentType = "text/plain";
                }
                else if (ctx.Request.HttpMethod != "POST")
                {
                    data = Encoding.UTF8.GetBytes("DorbeVoServicesPortal stand-in. Operations: " + string.Join(", ", _dispatcher.Operations));
                    resp.ContentType = "text/plain; charset=utf-8";
                }
                else
                {
                    bool isFault;
                    data = _dispatcher.Handle(ctx.Request.InputStream, out isFault);
                    resp.StatusCode = isFault ? 500 : 200;
                    resp.ContentType = "text/xml; charset=utf-8";
                }
                resp.ContentLength64 = data.Length;
                resp.OutputStream.Write(data, 0, data.Length);
                resp.OutputStream.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
    }
}
