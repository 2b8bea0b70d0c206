using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP Body of the NFReversaV2 call; its one element is the operation.
    /// </summary>
    public class ResponseBodyNFReversaV2<T>
    {
        [XmlElement(ElementName = "NFReversaV2", Namespace = "")]
        public T NFReversaV2 { get; set; }
    }
}
