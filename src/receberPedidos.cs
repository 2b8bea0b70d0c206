using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Wrapper element of the receberPedidos request.
    /// </summary>
    [XmlRoot(ElementName = "receberPedidos")]
    public class receberPedidos
    {
        [XmlElement(ElementName = "receberPedidosRequest")]
        public ReceberPedidosRequest receberPedidosRequest { get; set; }
    }
}
