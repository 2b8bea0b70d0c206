/*
 * Maps nfReversaResult to the token, nf_xml and protocolo strings; nf_xml is a plain string, so
 * XmlSerializer escapes any markup inside it.
 */
using System.Xml.Serialization;


namespace IntegracaoSolviVel.Entity
{
    [System.Xml.Serialization.XmlRoot(ElementName = "nfReversaResult")]
    public class NfReversa
    {
        [System.Xml.Serialization.XmlElement(ElementName = "token")]
        public string Token { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "nf_xml")]
        public string Nf_xml { get; set; }
        [System.Xml.Serialization.XmlElement(ElementName = "protocolo")]
        public string Protocolo { get; set; }
    }

}
