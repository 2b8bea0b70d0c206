using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP Body of the autorizacao call; its one element is the operation.
    /// </summary>
    public class ResponseBodyAutorizacao<T>
    {
        [XmlElement(ElementName = "autorizacao", Namespace = "")]
        public T autorizacao { get; set; }
    }
}
