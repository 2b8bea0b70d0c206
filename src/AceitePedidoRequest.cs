using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Body of aceitarPedido. The element names must match the portal's schema exactly.
    /// </summary>
    [XmlRoot(ElementName = "aceitePedidoRequest")]
    public class AceitePedidoRequest
    {
        [XmlElement(ElementName = "token")]
        public string Token { get; set; }
        [XmlElement(ElementName = "id_pedido")]
        public string Id_pedido { get; set; }
        [XmlElement(ElementName = "nro_pedido_distribuidor")]
        public string Nro_pedido_distribuidor { get; set; }
        /// <summary>
        /// Expected delivery date, sent as text in whatever format the caller supplies.
        /// </summary>
        [XmlElement(ElementName = "previsao_entrega")]
        public string Previsao_entrega { get; set; }
    }
}
