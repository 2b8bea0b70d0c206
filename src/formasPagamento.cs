using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Wrapper element of the formasPagamentoV2 request.
    /// </summary>
    [XmlRoot(ElementName = "formasPagamentoV2")]
    public class formasPagamento
    {
        [XmlElement(ElementName = "formasPagamentoRequest")]
        public FormasPagamentoRequest FormasPagamentoRequest { get; set; }
    }
}
