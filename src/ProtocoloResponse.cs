/*
 * Outer protocoloResponse element carrying one protocoloResult child, which is deserialized into
 * ProtocoloResult or left null when absent.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    [System.Serializable()]
    [System.Xml.Serialization.XmlRoot(ElementName = "protocoloResponse")]
    public class ProtocoloResponse
    {
        [System.Xml.Serialization.XmlElement(ElementName = "protocoloResult")]
        public ProtocoloResult ProtocoloResult { get; set; }
    }

}
