using System.Collections.Generic;
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Stock items of a report; each item carries produto, ean and quantidade.
    /// </summary>
    [XmlRoot(ElementName = "itensEstoque")]
    public class ItensEstoque
    {
        [XmlElement(ElementName = "Struct")]
        public List<Entity.Struct> Struct { get; set; }
    }
}
