using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP Body of the entregarNfPedido call; its one element is the operation.
    /// </summary>
    public class ResponseBodyEntregarNfPedido<T>
    {
        [XmlElement(ElementName = "entregarNfPedido", Namespace = "")]
        public T entregarNfPedido { get; set; }
    }
}
