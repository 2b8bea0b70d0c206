using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP Body of the motivosRecusaV2 call; its one element is the operation.
    /// </summary>
    public class ResponseBodyMotivosRecusa<T>
    {
        [XmlElement(ElementName = "motivosRecusaV2", Namespace = "")]
        public T motivosRecusaV2 { get; set; }
    }
}
