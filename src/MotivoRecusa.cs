using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// One refusal reason; its id is what RecusarPedidoRequest.idMotivo takes.
    /// </summary>
    [XmlRoot(ElementName = "motivoRecusa")]
    public class MotivoRecusa
    {
        [XmlElement(ElementName = "id")]
        public string Id { get; set; }
        [XmlElement(ElementName = "descricao")]
        public string Descricao { get; set; }
    }
}
