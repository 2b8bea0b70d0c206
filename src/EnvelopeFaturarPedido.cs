/*
 * Serialises the faturarPedido call, nesting the faturarPedido wrapper and its request inside the
 * SOAP Envelope and Body.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP envelope of the FaturarPedido call, shaped like the other envelopes.
    /// </summary>
    [XmlType(Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    [XmlRoot(ElementName = "Envelope", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    public class EnvelopeFaturarPedido : SOAPEnvelope
    {
        [XmlAttribute(AttributeName = "dis", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Dis { get; set; }

        [XmlElement(ElementName = "Body", Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
        public ResponseBodyFaturarPedido<faturarPedido> body { get; set; }

        /// <summary>
        /// Passes AmbienteProd to SOAPEnvelope; the parameterless overload below exists for
        /// XmlSerializer, which cannot create a type without one.
        /// </summary>
        public EnvelopeFaturarPedido(bool AmbienteProd) : base(AmbienteProd) { }
        public EnvelopeFaturarPedido() { }
    }
}
