using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Wrapper element of the entregarNfPedido request.
    /// </summary>
    [XmlRoot(ElementName = "entregarNfPedido")]
    public class entregarNfPedido
    {
        [XmlElement(ElementName = "entregarNfPedidoRequest")]
        public EntregarNfPedidoRequest entregarNfPedidoRequest { get; set; }
    }
}
