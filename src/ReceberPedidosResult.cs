/*
 * Maps receberPedidosResult to a pedidos block of type Pedidos plus status and message strings,
 * with every property named in lower case as in the XML.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    [System.Serializable()]
    [XmlRoot(ElementName = "receberPedidosResult")]
    public class ReceberPedidosResult
    {
        [XmlElement(ElementName = "pedidos")]
        public Pedidos pedidos { get; set; }
        [XmlElement(ElementName = "status")]
        public string status { get; set; }
        [XmlElement(ElementName = "message")]
        public string message { get; set; }
    }

}
