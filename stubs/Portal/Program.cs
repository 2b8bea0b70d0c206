// Stand-in for the portal's server, which can't be had here: answers the distributors' SOAP operations on
// http://127.0.0.1:PORT/ from the accounts, orders, refusal reasons, payment methods and authorizations of
// portal.xml, keeping what the operations change in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Portal
{
    public static class Program
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// Arguments: PORT [DATA.xml], DATA defaulting to the portal.xml copied beside the program.
        /// </summary>
        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: mono Portal.exe PORT [portal.xml]");
                Environment.Exit(2);
            }
            string data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "portal.xml");
            Operations operations = new Operations(XDocument.Load(data).Root);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("Portal stand-in listening on http://127.0.0.1:" + args[0] + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(context, operations));
            }
        }

        /// <summary>
        /// Finds the operation by the local name of the Body's element and answers with its reply, or with
        /// a SOAP Fault and HTTP 500 when the request can't be read or the operation is unknown.
        /// </summary>
        private static void Serve(HttpListenerContext context, Operations operations)
        {
            XElement reply;
            int status = 200;
            try
            {
                string text;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    text = reader.ReadToEnd();
                XElement root = XElement.Parse(text);
                XElement operation = root.Elements().Where(e => e.Name.LocalName == "Body").Elements().FirstOrDefault();
                if (operation == null) throw new Exception("No operation in the SOAP Body.");
                XNamespace ns = root.GetNamespaceOfPrefix("dis") ?? "urn:distribuidor";
                lock (operations)
                    reply = operations.Run(operation, ns);
                if (reply == null) throw new Exception("Unknown operation '" + operation.Name.LocalName + "'.");
            }
            catch (Exception ex)
            {
                status = 500;
                reply = new XElement(Soap + "Fault", new XElement("faultcode", "SOAP-ENV:Client"), new XElement("faultstring", ex.Message));
            }
            XElement envelope = new XElement(Soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "SOAP-ENV", Soap.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "xsd", "http://www.w3.org/2001/XMLSchema"),
                new XAttribute(XNamespace.Xmlns + "xsi", "http://www.w3.org/2001/XMLSchema-instance"),
                new XElement(Soap + "Body", reply));
            if (status == 200) envelope.Add(new XAttribute(XNamespace.Xmlns + "ns1", reply.Name.NamespaceName));
            byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
