/*
 * Maps the messages element to its single message child, which is null when absent.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel.Entity
{
    [System.Serializable()]
    [XmlRoot(ElementName = "messages")]
    public class Messages
    {
        [XmlElement(ElementName = "message")]
        public Message Message { get; set; }
    }
}
