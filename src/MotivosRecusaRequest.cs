using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Body of motivosRecusaV2. Only the session token is sent.
    /// </summary>
    [XmlRoot(ElementName = "motivosRecusaRequest")]
    public class MotivosRecusaRequest
    {
        [XmlElement(ElementName = "token")]
        public string token { get; set; }
    }
}
