using System;
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Wrapper that AceitarPedido reads to reach its result.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "aceitarPedidoResponse")]
    public class AceitarPedidoResponse
    {
        [XmlElement(ElementName = "aceitarPedidoResult")]
        public AceitarPedidoResult AceitarPedidoResult { get; set; }
    }
}
