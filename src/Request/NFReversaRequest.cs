/*
 * Root NFReversa element holding one nfReversaResult child, built from the token, nf_xml and
 * protocolo of Entity.NfReversa.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel.Request
{
    [XmlRoot(ElementName = "NFReversa")]
    public class NFReversaRequest
    {
        [System.Xml.Serialization.XmlElement(ElementName = "nfReversaResult")]
        public Entity.NfReversa NfReversaResult { get; set; }
    }
}
