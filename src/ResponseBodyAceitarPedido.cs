using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP Body of the aceitarPedido call; its one element is the operation.
    /// </summary>
    public class ResponseBodyAceitarPedido<T>
    {
        [XmlElement(ElementName = "aceitarPedido", Namespace = "")]
        public T aceitarPedido { get; set; }
    }
}
