using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP Body of the logar call; its one element is the operation.
    /// </summary>
    public class ResponseBodyLogar<T>
    {
        [XmlElement(ElementName = "logar", Namespace = "")]
        public T logar { get; set; }
    }
}
