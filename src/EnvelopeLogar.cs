/*
 * Serialises the logar call, placing the Logar wrapper and its logarRequest under the SOAP Body.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP envelope of the Logar call, shaped like the other envelopes.
    /// </summary>
    [XmlType(Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    [XmlRoot(ElementName = "Envelope", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class EnvelopeLogar : SOAPEnvelope
    {
        [XmlAttribute(AttributeName = "dis", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Dis { get; set; }

        /// <summary>
        /// Typed as ResponseBodyLogar&lt;Logar&gt;, so the Body's one child is named logar and
        /// carries no namespace.
        /// </summary>
        [XmlElement(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public ResponseBodyLogar<Logar> body { get; set; }

        public EnvelopeLogar(bool AmbienteProd) : base(AmbienteProd) { }
        /// <summary>
        /// XmlSerializer cannot create the type without this public parameterless constructor.
        /// </summary>
        public EnvelopeLogar() { }
    }
}
