using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Without an XmlRoot the serializer expects the root element named after the class.
    /// </summary>
    public class MotivosRecusaResponse
    {
        [XmlElement(ElementName = "motivosRecusaResult")]
        public MotivosRecusaResult MotivosRecusaResult { get; set; }
    }

}
