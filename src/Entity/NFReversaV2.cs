/*
 * Has the same token, nf_xml and protocolo mapping as NfReversa plus crm and uf strings, under the
 * root name nfReversaV2Result, which NfReversaV2Result also declares with different children.
 */
using System.Xml.Serialization;


namespace IntegracaoSolviVel.Entity
{
    [XmlRoot(ElementName = "nfReversaV2Result")]
    public class NfReversaV2
    {
        [System.Xml.Serialization.XmlElement(ElementName = "token")]
        public string Token { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "nf_xml")]
        public string Nf_xml { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "protocolo")]
        public string Protocolo { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "crm")]
        public string Crm { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "uf")]
        public string Uf { get; set; }
    }
}
