/*
 * Holds one payment method, read from a formaPagamento element as two strings, id and descricao.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel.Entity
{
    /// <summary>
    /// One payment method.
    /// </summary>
    [XmlRoot(ElementName = "formaPagamento")]
    public class formaPagamento
    {
        [XmlElement(ElementName = "id")]
        public string Id { get; set; }
        [XmlElement(ElementName = "descricao")]
        public string Descricao { get; set; }
    }
}
