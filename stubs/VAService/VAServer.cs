// Stand-in for the virtual applicator web service (VAService.asmx, an outside server): a local SOAP endpoint that answers
// each Get<List> call with that list of its catalogue file. It serves no calculation and no licence key check.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;

namespace VAService
{
    public sealed class VAServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly XmlDocument _catalogue = new XmlDocument();

        /// <summary>The address the service's clients are given.</summary>
        public string Url { get; }

        public VAServer(string catalogueFile)
        {
            _catalogue.Load(catalogueFile);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add("http://localhost:" + port + "/VirtualApplicator/");
            Url = "http://localhost:" + port + "/VirtualApplicator/VAService.asmx";
            _listener.Start();
            _listener.BeginGetContext(Serve, null);
        }

        private void Serve(IAsyncResult result)
        {
            HttpListenerContext context;
            try { context = _listener.EndGetContext(result); }
            catch (Exception) { return; }
            _listener.BeginGetContext(Serve, null);
            // The one node a call returns is its whole list. SOAPAction is "<namespace>/<operation>", e.g. "http://robotics.paint.va.com/GetPaintGroups".
            string action = (context.Request.Headers["SOAPAction"] ?? string.Empty).Trim('"');
            string ns = action.Substring(0, action.LastIndexOf('/') + 1), operation = action.Substring(ns.Length);
            XmlElement list = operation.StartsWith("Get") ? _catalogue.DocumentElement[operation.Substring(3)] : null;
            string body = list == null
                ? "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>" + operation + " is not served</faultstring></soap:Fault>"
                : "<" + operation + "Response xmlns=\"" + ns + "\"><" + operation + "Result>" + list.OuterXml + "</" + operation + "Result></" + operation + "Response>";
            byte[] reply = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + body + "</soap:Body></soap:Envelope>");
            context.Response.StatusCode = list == null ? 500 : 200;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = reply.Length;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }

        public void Dispose() => _listener.Close();
    }
}
