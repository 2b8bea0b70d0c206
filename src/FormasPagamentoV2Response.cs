/*
 * Outer formasPagamentoV2Response element whose single formasPagamentoV2Result child maps to
 * FormasPagamentoV2Result.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    [XmlRoot(ElementName = "formasPagamentoV2Response")]
    public class FormasPagamentoV2Response
    {
        [XmlElement(ElementName = "formasPagamentoV2Result")]
        public FormasPagamentoV2Result formasPagamentoV2Result { get; set; }
    }
}
