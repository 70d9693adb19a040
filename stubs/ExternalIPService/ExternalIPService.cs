// Stand-in for the outside web service that answers a GET with the caller's IP address as plain
// text, for runs here: it answers with the address that it sees the request come from.
// Run it with `dotnet run --project stubs/ExternalIPService -- http://127.0.0.1:8080/` and set
// SYVITIX_EXTERNAL_IP_URL to that URL.
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace Amazon.SyviTix.Stubs
{
    /// <summary>
    /// A small HTTP server that answers every GET with the caller's address.
    /// </summary>
    public static class ExternalIPService
    {
        /// <summary>
        /// Starts answering on a prefix such as "http://127.0.0.1:8080/"; stop the listener to end.
        /// </summary>
        public static HttpListener Start(string prefix)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
            return listener;
        }

        static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                byte[] body = Encoding.ASCII.GetBytes(context.Request.RemoteEndPoint.Address.ToString());
                context.Response.ContentType = "text/plain";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/";
            Start(prefix);
            Console.WriteLine("Answering on " + prefix + "; press Enter to stop.");
            Console.ReadLine();
        }
    }
}
