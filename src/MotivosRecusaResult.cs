/*
 * Maps motivosRecusaResult to a status string and a single MotivoRecusa object read from the
 * motivoRecusa child.
 */
using System.Xml.Serialization;


namespace IntegracaoSolviVel
{

    [XmlRoot(ElementName = "motivosRecusaResult")]
    public class MotivosRecusaResult
    {
        [XmlElement(ElementName = "motivoRecusa")]
        public MotivoRecusa MotivoRecusa { get; set; }
        [XmlElement(ElementName = "status")]
        public string Status { get; set; }
    }
}
