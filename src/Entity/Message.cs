/*
 * Maps a message element with codigo and descricao children onto two string properties.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel.Entity
{
    [XmlRoot(ElementName = "message")]
    public class Message
    {
        [XmlElement(ElementName = "codigo")]
        public string Codigo { get; set; }
        [XmlElement(ElementName = "descricao")]
        public string Descricao { get; set; }
    }

}
