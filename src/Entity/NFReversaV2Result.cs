/*
 * Maps nfReversaV2Result to id, status and message strings; NfReversaV2 shares this root name, so
 * the type given to the serializer decides which children are read.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel.Entity
{
    [XmlRoot(ElementName = "nfReversaV2Result")]
    public class NfReversaV2Result
    {
        [System.Xml.Serialization.XmlElement(ElementName = "id")]
        public string Id { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "status")]
        public string Status { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "message")]
        public string Message { get; set; }
    }
}
