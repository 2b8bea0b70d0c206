/*
 * Maps autorizacaoResult to the id, status, protocolo and valido_ate strings plus a messages block
 * and a produtos list. Each child is optional and stays null when missing, and valido_ate is kept
 * as text, with no date parsing.
 */
using System.Xml.Serialization;
using IntegracaoSolviVel.Entity;

namespace IntegracaoSolviVel.Result
{
    [System.Serializable()]
    [XmlRoot(ElementName = "autorizacaoResult")]
    public class AutorizacaoResult
    {       
        [XmlElement(ElementName = "id")]
        public string Id { get; set; }
        [XmlElement(ElementName = "status")]
        public string Status { get; set; }
        [XmlElement(ElementName = "messages")]
        public Entity.Messages Messages { get; set; }
        [XmlElement(ElementName = "protocolo")]
        public string Protocolo { get; set; }
        [XmlElement(ElementName = "valido_ate")]
        public string Valido_ate { get; set; }
        [XmlElement(ElementName = "produtos")]
        public Produtos Produtos { get; set; }
    }

}
