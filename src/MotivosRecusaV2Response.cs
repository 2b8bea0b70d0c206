/*
 * Outer motivosRecusaV2Response element wrapping one motivosRecusaV2Result child for
 * XmlSerializer.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{

    [XmlRoot(ElementName = "motivosRecusaV2Response")]
    public class MotivosRecusaV2Response
    {
        [XmlElement(ElementName = "motivosRecusaV2Result")]
        public MotivosRecusaV2Result MotivosRecusaV2Result { get; set; }
    }

}
