using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Wrapper element of the recusarPedido request.
    /// </summary>
    [XmlRoot(ElementName = "recusarPedido")]
    public class recusarPedido
    {
        [XmlElement(ElementName = "recusarPedidoRequest")]
        public RecusarPedidoRequest recusarPedidoRequest { get; set; }
    }
}
