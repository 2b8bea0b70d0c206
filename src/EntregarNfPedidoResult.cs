/*
 * Maps entregarNfPedidoResult to the idProtocolo, status and message strings. Element names are
 * matched case-sensitively, so an element named Status would not bind.
 */
using System;
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    [System.Serializable()]
    [System.Xml.Serialization.XmlRoot(ElementName = "entregarNfPedidoResult")]
    public class EntregarNfPedidoResult
    {

        [System.Xml.Serialization.XmlElement(ElementName = "idProtocolo")]
        public string IdProtocolo { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "status")]
        public string Status { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "message")]
        public string Message { get; set; }
    }
}
