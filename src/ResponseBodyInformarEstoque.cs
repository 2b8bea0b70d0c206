using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP Body of the informarEstoque call; its one element is the operation.
    /// </summary>
    public class ResponseBodyInformarEstoque<T>
    {
        [XmlElement(ElementName = "informarEstoque", Namespace = "")]
        public T informarEstoque { get; set; }
    }
}
