using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP Body of the recusarPedido call; its one element is the operation.
    /// </summary>
    public class ResponseBodyRecusarPedido<T>
    {
        [XmlElement(ElementName = "recusarPedido", Namespace = "")]
        public T recusarPedido { get; set; }
    }
}
