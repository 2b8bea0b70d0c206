/*
 * Outer NFReversaV2Response element; when the type is nested here, the property's element name
 * NFReversaV2Result takes the place of the lower-case root name that NfReversaV2Result declares.
 */
using IntegracaoSolviVel.Entity;
using System.Xml.Serialization;

namespace IntegracaoSolviVel.Response
{
    [XmlRoot(ElementName = "NFReversaV2Response")]
    public class NFReversaV2Response
    {
        [XmlElement(ElementName = "NFReversaV2Result")]
        public NfReversaV2Result NFReversaV2Result { get; set; }
    }

}
