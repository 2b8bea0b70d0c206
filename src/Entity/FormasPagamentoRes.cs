/*
 * Maps formasPagamento to a list with one formaPagamento entry per repeated child element, with no
 * extra wrapper element around the items.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IntegracaoSolviVel.Entity
{
    [XmlRoot(ElementName = "formasPagamento")]
    public class FormasPagamentoRes
    {                 
        [XmlElement(ElementName = "formaPagamento")]
        public List<formaPagamento> formaPagamento { get; set; }
    }

}
