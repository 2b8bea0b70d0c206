/*
 * Root NFReversaV2 element whose nfReversaRequest child carries an NfReversaV2 with its five
 * string fields.
 */
using IntegracaoSolviVel.Entity;
using System.Xml.Serialization;

namespace IntegracaoSolviVel.Request
{
    [XmlRoot(ElementName = "NFReversaV2")]
    public class NFReversaV2Request
    {
        [System.Xml.Serialization.XmlElement(ElementName = "nfReversaRequest")]
        public NfReversaV2 nfReversaRequest { get; set; }
    }
}
