using System;
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// idMotivo should be an id returned by MotivosRecusa.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "recusarPedidoRequest")]
    public class RecusarPedidoRequest
    {
        [XmlElement(ElementName = "token")]
        public string token { get; set; }
        [XmlElement(ElementName = "id_pedido")]
        public string id_pedido { get; set; }
        [XmlElement(ElementName = "nro_pedido_distribuidor")]
        public string nro_pedido_distribuidor { get; set; }
        [XmlElement(ElementName = "idMotivo")]
        public string idMotivo { get; set; }
    }
}
