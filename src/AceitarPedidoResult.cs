/*
 * Maps the aceitarPedidoResult XML element onto three string properties, idProtocolo, status and
 * message, for XmlSerializer; a child element missing from the XML leaves its property null.
 */
using System.Xml.Serialization;
namespace IntegracaoSolviVel
{
    [System.Serializable()]
    [System.Xml.Serialization.XmlRoot(ElementName = "aceitarPedidoResult")]
    public class AceitarPedidoResult
    {

        [System.Xml.Serialization.XmlElement(ElementName = "idProtocolo")]
        public string IdProtocolo { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "status")]
        public string Status { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "message")]
        public string Message { get; set; }
    }

}
