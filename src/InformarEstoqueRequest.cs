using System;
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Stock report for a company CNPJ.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "informarEstoqueRequest")]
    public class InformarEstoqueRequest
    {
        [XmlElement(ElementName = "token")]
        public string Token { get; set; }
        [XmlElement(ElementName = "cnpj")]
        public string Cnpj { get; set; }
        [XmlElement(ElementName = "itensEstoque")]
        public ItensEstoque ItensEstoque { get; set; }
    }
}
