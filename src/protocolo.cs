using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Wrapper element of the protocolo request.
    /// </summary>
    [XmlRoot(ElementName = "protocolo")]
    public class protocolo
    {
        [XmlElement(ElementName = "protocoloRequest")]
        public protocoloRequest protocoloRequest { get; set; }
    }
}
