/*
 * XmlSerializer shape for faturarPedidoResult, with idProtocolo, status and message as strings; a
 * child missing from the reply leaves its property null rather than empty.
 */
using System.Xml.Serialization;
namespace IntegracaoSolviVel
{
    [System.Serializable()]
    [System.Xml.Serialization.XmlRoot(ElementName = "faturarPedidoResult")]
    public class FaturarPedidoResult
    {

        [System.Xml.Serialization.XmlElement(ElementName = "idProtocolo")]
        public string IdProtocolo { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "status")]
        public string Status { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "message")]
        public string Message { get; set; }
    }

}
