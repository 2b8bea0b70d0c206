using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Wrapper element of the faturarPedido request.
    /// </summary>
    [XmlRoot(ElementName = "faturarPedido")]
    public class faturarPedido
    {
        [XmlElement(ElementName = "faturarPedidoRequest")]
        public FaturarPedidoRequest faturarPedidoRequest { get; set; }
    }
}
