/*
 * Holds a status string and a formasPagamento block, which is deserialized into FormasPagamentoRes
 * and its list of formaPagamento entries.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{

    [XmlRoot(ElementName = "formasPagamentoV2Result")]
    public class FormasPagamentoV2Result
    {
        [XmlElement(ElementName = "formasPagamento")]
        public IntegracaoSolviVel.Entity.FormasPagamentoRes formasPagamento { get; set; }
        [XmlElement(ElementName = "status")]
        public string Status { get; set; }        
    }

}
