using IntegracaoSolviVel.Request;
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Serializes the return-invoice call into a SOAP envelope. The "dis" prefix is declared on the
    /// root so the body can be written in the portal's namespace.
    /// </summary>
    [XmlType(Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    [XmlRoot(ElementName = "Envelope", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class EnvelopeNFReversa : SOAPEnvelope
    {
        [XmlAttribute(AttributeName = "dis", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Dis { get; set; }

        [XmlElement(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public ResponseBodyNFReversa<NFReversaRequest> body { get; set; }

        /// <summary>
        /// The flag picks the namespace URI bound to "dis", so production and test requests carry
        /// different namespaces.
        /// </summary>
        public EnvelopeNFReversa(bool AmbienteProdFenvenor)
        {
            if (AmbienteProdFenvenor)
                xmlns.Add("dis", "https://api.solvivel.com.br/api/server/distribuidor");
            else
                xmlns.Add("dis", "http://middleware.sin-dev.com.br/api/server/distribuidor");
        }
        /// <summary>
        /// XmlSerializer needs a parameterless constructor. An envelope built this way declares no
        /// "dis" namespace.
        /// </summary>
        public EnvelopeNFReversa() { }
    }
}
