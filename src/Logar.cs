using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Wrapper element of the logar request.
    /// </summary>
    [XmlRoot(ElementName = "logar")]
    public class Logar
    {
        [XmlElement(ElementName = "logarRequest")]
        public logarRequest logarRequest { get; set; }
    }
}
