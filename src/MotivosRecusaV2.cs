using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Wrapper element for the refusal reasons request.
    /// </summary>
    [XmlRoot(ElementName = "motivosRecusaV2")]
    public class MotivosRecusaV2
    {
        [XmlElement(ElementName = "motivosRecusaRequest")]
        public MotivosRecusaRequest motivosRecusaRequest { get; set; }
    }
}
