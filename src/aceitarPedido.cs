using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Wrapper element of the aceitarPedido request.
    /// </summary>
    [XmlRoot(ElementName = "aceitarPedido")]
    public class aceitarPedido
    {
        [XmlElement(ElementName = "aceitePedidoRequest")]
        public AceitePedidoRequest aceitePedidoRequest { get; set; }
    }
}
