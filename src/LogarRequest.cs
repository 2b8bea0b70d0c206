using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Login credentials. The token from the result is used by the other requests.
    /// </summary>
    [XmlRoot(ElementName = "logarRequest")]
    public class logarRequest
    {
        [XmlElement(ElementName = "email")]
        public string email { get; set; }
        [XmlElement(ElementName = "pwd")]
        public string pwd { get; set; }
        [XmlElement(ElementName = "idProjeto")]
        public string idProjeto { get; set; }
    }
}
