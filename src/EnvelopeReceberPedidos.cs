using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP envelope for fetching pending orders from the portal.
    /// </summary>
    [XmlType(Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    [XmlRoot(ElementName = "Envelope", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class EnvelopeReceberPedidos : SOAPEnvelope
    {
        [XmlAttribute(AttributeName = "dis", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Dis { get; set; }

        [XmlElement(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public ResponseBodyReceberPedidos<receberPedidos> body { get; set; }

        /// <summary>
        /// The bool comes from the AmbienteProdSolviVel parameter. A mismatch with the
        /// configured URL sends a namespace the server may not expect.
        /// </summary>
        public EnvelopeReceberPedidos(bool AmbienteProd)
        {
            if (AmbienteProd)
                xmlns.Add("dis", "https://api.solvivel.com.br/api/server/distribuidor");
            else
                xmlns.Add("dis", "http://middleware.sin-dev.com.br/api/server/distribuidor");
        }
        /// <summary>
        /// Parameterless constructor for XmlSerializer only. No "dis" namespace is added.
        /// </summary>
        public EnvelopeReceberPedidos() { }
    }
}
