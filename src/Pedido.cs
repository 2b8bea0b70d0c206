using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// One pending order, known by its portal code.
    /// </summary>
    [XmlRoot(ElementName = "pedido")]
    public class Pedido
    {
        [XmlElement(ElementName = "cod_pedido")]
        public string Cod_pedido { get; set; }
    }
}
