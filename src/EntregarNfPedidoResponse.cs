using System;
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Wrapper that EntregarNfPedido reads to reach its result.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "entregarNfPedidoResponse")]
    public class EntregarNfPedidoResponse
    {
        [XmlElement(ElementName = "entregarNfPedidoResult")]
        public EntregarNfPedidoResult EntregarNfPedidoResult { get; set; }
    }
}
