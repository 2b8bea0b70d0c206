/*
 * Abstract base for SOAP envelope types. Every instance declares the soapenv prefix, and can also
 * declare dis; the class maps a string Header plus three string attributes in fixed namespaces.
 * XmlSerializer writes the prefixes held in xmlns on the serialized element.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    public abstract class SOAPEnvelope
    {
        /// <summary>
        /// A null Header is left out of the XML, while an empty string writes an empty Header
        /// element.
        /// </summary>
        [XmlElement(ElementName = "Header", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public string Header { get; set; }
        [XmlAttribute(AttributeName = "soapenv", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public string soapenv { get; set; }
        [XmlAttribute(AttributeName = "xsd", Namespace = "http://www.w3.org/2001/XMLSchema")]
        public string xsd { get; set; }
        [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string xsi { get; set; }

        [XmlNamespaceDeclarations]
        public XmlSerializerNamespaces xmlns = new XmlSerializerNamespaces();

        public SOAPEnvelope()
        {
            this.xmlns.Add("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
        }        

        /// <summary>
        /// Also binds "dis" to the production or test URI, as the envelopes that bind it themselves do.
        /// </summary>
        protected SOAPEnvelope(bool AmbienteProd) : this()
        {
            xmlns.Add("dis", AmbienteProd ? "https://api.solvivel.com.br/api/server/distribuidor" : "http://middleware.sin-dev.com.br/api/server/distribuidor");
        }
    }
}
