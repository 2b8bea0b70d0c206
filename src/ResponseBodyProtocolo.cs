using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP Body of the protocolo call; its one element is the operation.
    /// </summary>
    public class ResponseBodyProtocolo<T>
    {
        [XmlElement(ElementName = "protocolo", Namespace = "")]
        public T protocolo { get; set; }
    }
}
