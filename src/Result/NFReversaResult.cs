/*
 * Maps NFReversaResult to id, status and message strings; nested under NFReversaResponse, its
 * element name comes from that property, which spells it the same way.
 */
using System.Xml.Serialization;


namespace IntegracaoSolviVel.Result
{
    [System.Xml.Serialization.XmlRoot(ElementName = "NFReversaResult")]
    public class NFReversaResult
    {
        [System.Xml.Serialization.XmlElement(ElementName = "id")]
        public string Id { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "status")]
        public string Status { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "message")]
        public string Message { get; set; }
    }

}
