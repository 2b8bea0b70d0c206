using System.Collections.Generic;
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Pending orders of a receberPedidos reply, one pedido element each.
    /// </summary>
    [XmlRoot(ElementName = "pedidos")]
    public class Pedidos
    {
        [XmlElement(ElementName = "pedido")]
        public List<Pedido> pedido { get; set; }
    }
}
