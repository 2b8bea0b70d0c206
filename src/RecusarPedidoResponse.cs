/*
 * Outer recusarPedidoResponse element around one recusarPedidoResult child, which maps to
 * RecusarPedidoResult and is null when missing.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    [System.Serializable()]
    [System.Xml.Serialization.XmlRoot(ElementName = "recusarPedidoResponse")]
    public class RecusarPedidoResponse
    {
        [System.Xml.Serialization.XmlElement(ElementName = "recusarPedidoResult")]
        public RecusarPedidoResult RecusarPedidoResult { get; set; }
    }
}
