using System.Collections.Generic;
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Error texts of a protocol query, one erro element each.
    /// </summary>
    [XmlRoot(ElementName = "erros")]
    public class Erros
    {
        [XmlElement(ElementName = "erro")]
        public List<string> Erro { get; set; }
    }
}
