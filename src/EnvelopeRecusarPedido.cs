using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP envelope for refusing an order. The body carries the refusal request with its reason
    /// id.
    /// </summary>
    [XmlType(Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    [XmlRoot(ElementName = "Envelope", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class EnvelopeRecusarPedido : SOAPEnvelope
    {
        [XmlAttribute(AttributeName = "dis", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Dis { get; set; }

        [XmlElement(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public ResponseBodyRecusarPedido<recusarPedido> body { get; set; }

        /// <summary>
        /// Binds "dis" to the production or test URI before serialization. Callers must use this
        /// constructor when building requests.
        /// </summary>
        public EnvelopeRecusarPedido(bool AmbienteProdFenvenor)
        {
            if (AmbienteProdFenvenor)
                xmlns.Add("dis", "https://api.solvivel.com.br/api/server/distribuidor");
            else
                xmlns.Add("dis", "http://middleware.sin-dev.com.br/api/server/distribuidor");
        }
        /// <summary>
        /// Used by XmlSerializer. It skips the namespace declaration.
        /// </summary>
        public EnvelopeRecusarPedido() { }
    }
}
