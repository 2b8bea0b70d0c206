using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Body of formasPagamentoV2. Only the session token is sent.
    /// </summary>
    [XmlRoot(ElementName = "formasPagamentoRequest")]
    public class FormasPagamentoRequest
    {
        [XmlElement(ElementName = "token")]
        public string token { get; set; }
    }
}
