using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP envelope for the protocol-status query. It has the same shape as the other envelopes
    /// and differs only in the body type.
    /// </summary>
    [XmlType(Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    [XmlRoot(ElementName = "Envelope", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class EnvelopeProtocolo : SOAPEnvelope
    {
        [XmlAttribute(AttributeName = "dis", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Dis { get; set; }

        [XmlElement(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public ResponseBodyProtocolo<protocolo> body { get; set; }

        /// <summary>
        /// Production uses the production namespace URI and any other value uses the test one. It
        /// must match the endpoint in UrlSolviVel.
        /// </summary>
        public EnvelopeProtocolo(bool AmbienteProdFenvenor)
        {
            if (AmbienteProdFenvenor)
                xmlns.Add("dis", "https://api.solvivel.com.br/api/server/distribuidor");
            else
                xmlns.Add("dis", "http://middleware.sin-dev.com.br/api/server/distribuidor");
        }
        /// <summary>
        /// Needed by XmlSerializer. Leaves the "dis" prefix undeclared.
        /// </summary>
        public EnvelopeProtocolo() { }
    }
}
