using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP Body of the faturarPedido call; its one element is the operation.
    /// </summary>
    public class ResponseBodyFaturarPedido<T>
    {
        [XmlElement(ElementName = "faturarPedido", Namespace = "")]
        public T faturarPedido { get; set; }
    }
}
