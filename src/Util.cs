/*
 * Helpers for SOAP calls. ReturnXMLSoap turns an envelope object into XML text, ExecutePostSoap
 * posts that text with HttpWebRequest and returns the reply body, and Deserializar strips
 * namespaces and type annotations from a reply before XmlSerializer maps it onto a result type,
 * using the two namespace helpers as its steps. The ContentType and Charset enums pick the request
 * header and the body encoding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Text.RegularExpressions;

namespace IntegracaoSolviVel
{
    public static class Util
    {

        public static string ReturnXMLSoap(object Envelope, bool OmitXmlDeclaration)
        {
            string Xml = "";
            try
            {
                Type TypeObject = Envelope.GetType();

                XmlSerializer serializer = new XmlSerializer(TypeObject);

                using (StringWriter textWriter = new StringWriter())
                {
                    XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
                    xmlWriterSettings.Indent = true;
                    xmlWriterSettings.Encoding = Encoding.ASCII;
                    xmlWriterSettings.OmitXmlDeclaration = OmitXmlDeclaration; //True remove <?xml version="1.0" encoding="utf-8"?>
                    using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, xmlWriterSettings))
                    {
                        serializer.Serialize(xmlWriter, Envelope);
                        Xml = textWriter.ToString();

                        // The entity escapes are turned back into literal characters across the
                        // whole text, so a string property that holds markup is sent as raw XML: a
                        // value of <a>1</a> serializes as &lt;a&gt;1&lt;/a&gt; and comes out as
                        // <a>1</a>. &amp; is not reverted, so a & b stays a &amp; b.
                        Xml = Xml.Replace("&apos;", "'");
                        Xml = Xml.Replace("&quot;", "\"");
                        Xml = Xml.Replace("&gt;", ">");
                        Xml = Xml.Replace("&lt;", "<");                        
                    }                    
                }
            }
            catch (Exception ex)
            {                              
                throw new Exception(ex.Message + ex.StackTrace);
            }
            return Xml;
        }

        /// <summary>
        /// Returns the reply body as a string. An HTTP error status also returns its body instead
        /// of throwing, so callers must inspect the text rather than rely on exceptions.
        /// </summary>
        public static string ExecutePostSoap(string Url, string XmlEnvio, string SoapAction, ContentType ContentType, Charset Charset)
        {
            string RetornoXml = string.Empty;
            try
            {
                
                // This replaces the process-wide ServicePointManager setting with TLS 1.2 alone,
                // which affects every later request in the process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(Url);
                // The body is encoded in the charset that the header declares.
                Encoding encoding = Charset == Charset.UTF_8 ? Encoding.UTF8 : Encoding.GetEncoding(Charset == Charset.ISO_8859_8 ? "ISO-8859-8" : "ISO-8859-1");
                // ContentLength must be the encoded byte count, not the string length: in UTF-8, ç
                // takes two bytes, while in ISO-8859-1 it takes one.
                byte[] btArray = encoding.GetBytes(XmlEnvio);
                httpRequest.Method = "POST";
                httpRequest.ContentLength = btArray.Length;
                httpRequest.Headers.Add("SOAPAction", Url + SoapAction);
                httpRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

                string TypeContent = string.Empty, Chars = string.Empty;
                switch (ContentType)
                {
                    case ContentType.TextXml:
                        TypeContent = "text/xml";
                        break;
                    case ContentType.Json:
                        TypeContent = "application/json";
                        break;
                    case ContentType.SoapXml:
                        TypeContent = "application/soap+xml";
                        break;
                    default:
                        break;
                }

                switch (Charset)
                {
                    case Charset.ISO_8859_1:
                        Chars = "charset=" + "ISO-8859-1";
                        break;
                    case Charset.ISO_8859_8:
                        Chars = "charset=" + "ISO-8859-8";
                        break;
                    case Charset.UTF_8:
                        Chars = "charset=" + "UTF-8";
                        break;
                    default:
                        break;
                }

                // ContentType.TextXml with Charset.UTF_8 gives text/xml;charset=UTF-8.
                httpRequest.ContentType = TypeContent + ";" + Chars;



                Stream requestStream = httpRequest.GetRequestStream();
                requestStream.Write(btArray, 0, btArray.Length);
                requestStream.Close();

                HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                Stream netStream = httpResponse.GetResponseStream();

                // The reply is always decoded as UTF-8, whatever charset the request used.
                StreamReader streamReader = new StreamReader(netStream, System.Text.Encoding.UTF8);
                RetornoXml = streamReader.ReadToEnd();
                // Closing the reply frees its connection; the default limit is two per host.
                httpResponse.Close();
            }
            catch (Exception ex)
            {
                // ProtocolError means the server answered with an error status such as 500; its
                // body is read and returned as if it were a normal reply.
                if (ex is WebException && ((WebException)ex).Status == WebExceptionStatus.ProtocolError)
                {
                    WebResponse errResp = ((WebException)ex).Response;
                    using (Stream respStream = errResp.GetResponseStream())
                    {
                        StreamReader reader = new StreamReader(respStream);
                        string text = reader.ReadToEnd();

                        return text;
                    }
                }
                else
                {
                    throw new Exception(ex.Message + ex.StackTrace);
                }                
            }
            return RetornoXml;
        }

        /// <summary>
        /// Removes every namespace and the nil and xsd type annotations so that the plain XmlRoot
        /// and XmlElement names on the result types match; the caller casts the returned object.
        /// </summary>
        public static object Deserializar(string xml, Type tipo)
        {

            XDocument xd = XDocument.Parse(xml, LoadOptions.PreserveWhitespace);

            // Declarations are removed before the prefixes are stripped; otherwise
            // RemoveNamespacePrefix would turn xmlns:soap into an ordinary attribute named soap.
            xd.Descendants().Attributes().Where(a => a.IsNamespaceDeclaration).Remove();


            // prefixes
            RemoveNamespacePrefix(xd.Root);

            // default xmlns attributes
            xml = RemoveAllXmlNamespace(xd.ToString());

                // These replacements match only because the prefixes are already gone: <a
                // xsi:nil="true"/> is now <a nil="true" />, and removing the attribute text leaves
                // <a  />, which deserializes as an empty string rather than null.
                xml = xml.Replace(@"nil=""true""", "")
                            .Replace(@"type=""xsd:string""", "")
                            .Replace(@"type=""xsd:int""", "");

            XmlReader rdr = XmlReader.Create(new StringReader(xml));
            rdr.MoveToContent();
            XElement.Load(rdr);

            // XDocument.ToString leaves out any declaration, so exactly one is added here.
            xml = @"<?xml version='1.0' encoding='UTF-8'?>" + xml.Replace("&#13;", "");
            StringReader strr = new StringReader(xml);
            // With every namespace removed, the root element must match the XmlRoot name of tipo
            // with no namespace, or Deserialize throws InvalidOperationException.
            XmlSerializer serializer = new XmlSerializer(tipo);
            return serializer.Deserialize(strr);

        }

        public static string RemoveAllXmlNamespace(string xmlData)
        {
            // Matches whitespace, xmlns, an optional colon with one word character, and a quoted
            // value, so ' xmlns="urn:a"' is removed along with its leading space. Each match is
            // replaced everywhere it occurs.
            string xmlnsPattern = "\\s+xmlns\\s*(:\\w)?\\s*=\\s*\\\"(?<url>[^\\\"]*)\\\"";
            MatchCollection matchCol = Regex.Matches(xmlData, xmlnsPattern);
            foreach (Match m in matchCol)
            {
                xmlData = xmlData.Replace(m.ToString(), "");
            }
            return xmlData;
        }

        public static void RemoveNamespacePrefix(XElement element)
        {
            if (element.Name.Namespace != XNamespace.None)
                element.Name = element.Name.LocalName;

            // All attributes are removed and then re-added in the same order, with namespaced ones
            // replaced by local-name copies; two attributes with the same local name, such as a:id
            // and b:id, make Add throw.
            var attributesArray = element.Attributes().ToArray();
            element.RemoveAttributes();
            foreach (XAttribute attribute in attributesArray)
            {
                XAttribute newAttribute = attribute;
                if (attribute.Name.Namespace != XNamespace.None)
                    newAttribute = new XAttribute(attribute.Name.LocalName, attribute.Value);
                element.Add(newAttribute);
            }

            // Descendants are walked at every level, not just children, so each node is processed
            // once per ancestor; the repeat visits change nothing because the name is already in
            // no namespace by then.
            foreach (XElement e in element.Descendants())
                RemoveNamespacePrefix(e);
        }
       
    }

    public enum ContentType {
        TextXml,
        Json,
        SoapXml
    }

    /// <summary>
    /// Picks both the charset named in Content-Type and the encoding ExecutePostSoap uses for the
    /// body bytes.
    /// </summary>
    public enum Charset {
        ISO_8859_1,
        ISO_8859_8,
        UTF_8
    }
}
