/*
 * Outer informarEstoqueResponse element around one informarEstoqueResult, which stays null if that
 * child is missing from the reply.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    [System.Serializable()]
    [System.Xml.Serialization.XmlRoot(ElementName = "informarEstoqueResponse")]
    public class InformarEstoqueResponse
    {
        [System.Xml.Serialization.XmlElement(ElementName = "informarEstoqueResult")]
        public InformarEstoqueResult InformarEstoqueResult { get; set; }
    }

}
