using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP Body of the receberPedidos call; its one element is the operation.
    /// </summary>
    public class ResponseBodyReceberPedidos<T>
    {
        [XmlElement(ElementName = "receberPedidos", Namespace = "")]
        public T receberPedidos { get; set; }
    }
}
