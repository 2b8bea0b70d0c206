using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Wrapper element of the informarEstoque request.
    /// </summary>
    [XmlRoot(ElementName = "informarEstoque")]
    public class informarEstoque
    {
        [XmlElement(ElementName = "informarEstoqueRequest")]
        public InformarEstoqueRequest informarEstoqueRequest { get; set; }
    }
}
