using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Body of the authorization query.
    /// </summary>
    [XmlRoot(ElementName = "autorizacaoRequest")]
    public class AutorizacaoRequest
    {
        [XmlElement(ElementName = "token")]
        public string Token { get; set; }
        [XmlElement(ElementName = "cpf_comprador")]
        public string Cpf_comprador { get; set; }
        [XmlElement(ElementName = "cpf_paciente")]
        public string Cpf_paciente { get; set; }
        [XmlElement(ElementName = "cnpj")]
        public string Cnpj { get; set; }
    }
}
