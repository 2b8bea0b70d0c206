using System.Collections.Generic;
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Refusal reason list; each repeated motivoRecusa element becomes one list item.
    /// </summary>
    [XmlRoot(ElementName = "motivosRecusa")]
    public class motivosRecusa
    {
        [XmlElement(ElementName = "motivoRecusa")]
        public List<MotivoRecusa> motivoRecusa { get; set; }
    }
}
