using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Reply wrapper for the refusal-reasons list; its root element starts lower-case like the others.
    /// </summary>
    [XmlRoot(ElementName = "motivosRecusaResponse")]
    public class MotivosRecusaResponse
    {
        [XmlElement(ElementName = "motivosRecusaResult")]
        public MotivosRecusaResult MotivosRecusaResult { get; set; }
    }

}
