using System;
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Wrapper that FaturarPedido reads to reach its result.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "faturarPedidoResponse")]
    public class FaturarPedidoResponse
    {
        [XmlElement(ElementName = "faturarPedidoResult")]
        public FaturarPedidoResult FaturarPedidoResult { get; set; }
    }
}
