/*
 * Maps protocoloResult to the statusProtocolo, status and message strings and an erros block;
 * statusProtocolo and status stay as two separate strings.
 */
using System.Xml.Serialization;


namespace IntegracaoSolviVel
{
    [System.Serializable()]
    [XmlRoot(ElementName = "protocoloResult")]
    public class ProtocoloResult
    {
        [XmlElement(ElementName = "statusProtocolo")]
        public string StatusProtocolo { get; set; }
        [XmlElement(ElementName = "erros")]
        public Erros Erros { get; set; }
        [XmlElement(ElementName = "status")]
        public string Status { get; set; }
        [XmlElement(ElementName = "message")]
        public string Message { get; set; }
    }

}
