/*
 * Outer receberPedidosResponse element whose receberPedidosResult child maps to
 * ReceberPedidosResult through a lower-case property name.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    [System.Serializable()]
    [System.Xml.Serialization.XmlRoot(ElementName = "receberPedidosResponse")]
    public class ReceberPedidosResponse
    {
        [System.Xml.Serialization.XmlElement(ElementName = "receberPedidosResult")]
        public ReceberPedidosResult receberPedidosResult { get; set; }
    }
}
