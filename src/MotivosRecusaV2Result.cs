/*
 * Maps motivosRecusaV2Result to status and message strings plus a motivosRecusa block, named in
 * the plural, unlike motivoRecusa in MotivosRecusaResult.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    [XmlRoot(ElementName = "motivosRecusaV2Result")]
    public class MotivosRecusaV2Result
    {
        [XmlElement(ElementName = "motivosRecusa")]
        public motivosRecusa MotivosRecusa { get; set; }
        [XmlElement(ElementName = "status")]
        public string Status { get; set; }
        [XmlElement(ElementName = "message")]
        public string Message { get; set; }
    }
}
