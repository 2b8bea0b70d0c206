using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP Body of the NFReversa call; its one element is the operation.
    /// </summary>
    public class ResponseBodyNFReversa<T>
    {
        [XmlElement(ElementName = "NFReversa", Namespace = "")]
        public T NFReversa { get; set; }
    }
}
